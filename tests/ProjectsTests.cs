/*
 * Provides helpers that build case rows and a two-column research, also used by PdfTests, and
 * tests that a project saved by SerializationManager loads back with the same path, name, custom
 * information, research columns, cases and id counter.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.IO;
using System.Linq;
using Core.Logic;
using Core.Model.Column;
using Core.Model.Hierarchy;
using Xunit;

namespace RAE.Tests
{
    public class ProjectsTests
    {
        /// <summary>
        /// Arguments alternate name and value: an odd count throws IndexOutOfRangeException when
        /// the last name has no value, and a repeated name keeps its later value.
        /// </summary>
        internal static ExpandoObject Case(params string[] pairs)
        {
            // ExpandoObject implements IDictionary of string to object, so members can be added by
            // name at run time.
            var values = (IDictionary<string, object>)new ExpandoObject();
            for (int i = 0; i < pairs.Length; i += 2)
            {
                values[pairs[i]] = pairs[i + 1];
            }
            return (ExpandoObject)values;
        }

        internal static Research CreateResearch()
        {
            var research = Research.CreateResearch();
            research.Columns = new List<ExaminationColumn>
                                   {
                                       new ExaminationColumn("Element", ColumnType.Element),
                                       new ExaminationColumn("Keyword", ColumnType.Keyword)
                                   };
            research.Cases.Add(Case("Element", "Pump", "Keyword", "More"));
            research.Cases.Add(Case("Element", "Valve", "Keyword", "Less"));
            return research;
        }

        [Fact]
        public void ASavedProjectLoadsBackEqual()
        {
            var project = Project.CreateProject();
            project.CustomInformation.Add(Tuple.Create("Site", "North"));
            var research = CreateResearch();
            research.CustomInformation.Add(Tuple.Create("Team", "Blue"));
            // Two ids are drawn before saving, and the last check expects the next id after
            // loading to be 3, so the counter must survive the round trip.
            research.GenerateNextId();
            research.GenerateNextId();
            project.Researches.Add(research);
            var path = Path.GetTempFileName();
            var serializationManager = new SerializationManager();

            serializationManager.SaveProject(project, path);
            var loaded = serializationManager.LoadProject(path);

            // The loaded project's Path is the file it was read from.
            Assert.Equal(path, loaded.Path);
            Assert.Equal(project.Name, loaded.Name);
            Assert.Equal(project.CustomInformation, loaded.CustomInformation);
            var loadedResearch = loaded.Researches.Single();
            Assert.Equal(research.Name, loadedResearch.Name);
            Assert.Equal(research.Date, loadedResearch.Date);
            Assert.Equal(research.CustomInformation, loadedResearch.CustomInformation);
            Assert.Equal(new[] { "Element:Element", "Keyword:Keyword" }, loadedResearch.Columns.Select(column => column.Name + ":" + column.Type));
            // Cases are compared as lists of name-value pairs, because ExpandoObject instances
            // themselves compare by reference.
            Assert.Equal(research.Cases.Select(c => c.ToList()), loadedResearch.Cases.Select(c => c.ToList()));
            Assert.Equal(3, loadedResearch.GenerateNextId());
            File.Delete(path);
        }
    }
}
