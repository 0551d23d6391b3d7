/*
 * Saves a project as indented XML with DataContractSerializer, replacing any file already at that
 * path, and loads it back. On loading it sets the project's Path to the file it was read from.
 */
using System.IO;
using System.Xml;
using System.Runtime.Serialization;

using Core.Model.Hierarchy;

namespace Core.Logic
{
    public class SerializationManager
    {
        public void SaveProject(Project project, string path)
        {
            XmlWriterSettings settings = new XmlWriterSettings() { Indent = true };
            using (XmlWriter writer = XmlWriter.Create(path, settings))
            {
                DataContractSerializer ds = new DataContractSerializer(typeof(Project));                
                ds.WriteObject(writer, project);
                writer.Flush();
            }
        }

        public Project LoadProject(string path)
        {
            using (XmlReader reader = XmlReader.Create(path))
            {
                DataContractSerializer ds = new DataContractSerializer(typeof(Project));
                Project project = (Project)ds.ReadObject(reader);
                // Path is assigned after reading, so it always holds the file actually loaded
                // from, whatever the XML contains.
                project.Path = path;
                return project;
            }            
        }
    }
}
