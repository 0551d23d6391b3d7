using System.ComponentModel;

using Core.Model.Hierarchy;

namespace UI.Wrappers
{
    /// <summary>
    /// Holds the open project and tells bindings when it changes.
    /// </summary>
    public class DependencyContainer : INotifyPropertyChanged
    {
        private Project _project;

        /// <summary>
        /// The open project, or null when none is open.
        /// </summary>
        public Project Project
        {
            get { return _project; }
            set
            {
                _project = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Project"));
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
