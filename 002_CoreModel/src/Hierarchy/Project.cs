using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace Core.Model.Hierarchy
{
    /// <summary>
    /// Represents a project. A project contains at least one research.
    /// </summary>
    [DataContract]
    public class Project
    {
        #region Properties

        /// <summary>
        /// Name of the project
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Description of the project
        /// </summary>
        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// File path for this project
        /// </summary>
        [DataMember]
        public string Path { get; set; }

        /// <summary>
        /// Current research in use
        /// </summary>
        public Research CurrentResearch { get; set; }

        /// <summary>
        /// All custom information properties of this project
        /// </summary>
        [DataMember]
        public ObservableCollection<Tuple<string, string>> CustomInformation { get; set; }

        /// <summary>
        /// All researches inside this project
        /// </summary>
        [DataMember]
        public ObservableCollection<Research> Researches { get; set; }

        /// <summary>
        /// Gets or sets if the contents of any research inside this project have changed
        /// </summary>
        public bool IsDirty
        {
            get
            {
                // True when at least one research is dirty. It is false when there are no
                // researches, and it throws if Researches is null.
                return Researches.Any(r => r.IsDirty);
            }
            set
            {
                // Setting the flag applies it to every research. With no researches this does
                // nothing, so setting true still reads back false.
                foreach (var research in Researches)
                    research.IsDirty = value;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Attempts to create a new Project instance.
        /// </summary>
        /// <returns>New Project object with a name, description, path, c. information and empty researches</returns>
        /// <remarks>Should be used if no extra information is available</remarks>
        public static Project CreateProject()
        {
            // Researches starts empty, so IsDirty reads false until a research is added.
            // CurrentResearch is not a data member and stays null here.
            return new Project
            {
                Name = "New project",
                Description = "Provide world peace",
                Path = "C:\\\\test.raeproj",
                CustomInformation = new ObservableCollection<Tuple<string, string>>(),
                Researches = new ObservableCollection<Research>()
            };
        }

        #endregion
    }
}
