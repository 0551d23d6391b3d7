/*
 * Wizard that fills a new Project, which is also its DataContext. Custom information pairs and
 * researches from a nested research wizard are added to it, and a save dialog sets its path. On
 * finish, the last added research becomes the current one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows;

using Microsoft.Win32;

using Core.Model;
using Core.Model.Hierarchy;

namespace UI.Windows.Wizards
{
	/// <summary>
	/// Interaction logic for NewProjectWizardWindow.xaml
	/// </summary>
	public partial class NewProjectWizardWindow : Window
	{
        public readonly Project NewProject = Project.CreateProject();

        private readonly IEnumerable<IExaminationModel> _models;

		public NewProjectWizardWindow(IEnumerable<IExaminationModel> models)
		{
            _models = models;

            // Set before InitializeComponent so bindings in the markup resolve against the new
            // project.
            DataContext = NewProject;
			InitializeComponent();
		}

        #region Events

        private void AddCustomInformationButtonClick(object sender, RoutedEventArgs e)
        {
            // An empty type skips the entry; the content may be empty.
            if (TypeWatermarkTextBox.Text != string.Empty)
            {
                NewProject.CustomInformation.Add(new Tuple<string, string>(TypeWatermarkTextBox.Text, ContentWatermarkTextBox.Text));
            }
        }

        private void AddResearchButtonClick(object sender, RoutedEventArgs e)
        {
            using (var newResearchWizard = new NewResearchWizardWindow(_models) {Owner = this, WindowStartupLocation = WindowStartupLocation.CenterOwner})
            {
                // Only an OK from the nested wizard adds a research; the using block disposes the
                // nested wizard either way.
                if (newResearchWizard.ShowDialog().Value)
                {
                    NewProject.Researches.Add(newResearchWizard.NewResearch);
                }
            }
        }

        private void OpenSaveFileDialogButtonClick(object sender, RoutedEventArgs e)
        {
            // FilterIndex is 1-based, so 2 preselects the .raeproj filter.
            var fileDialog = new SaveFileDialog()
            {
                Title = "Choose location...",
                Filter = "All files (*.*)|*.*|Project files (*.raeproj)|*.raeproj",
                FilterIndex = 2
            };

            if (fileDialog.ShowDialog(this).Value)
            {
                NewProject.Path = fileDialog.FileName;
                PathTextBox.Text = fileDialog.FileName;
            }
        }

        private void WizardFinish(object sender, RoutedEventArgs e)
        {
            // Null when no research was added.
            NewProject.CurrentResearch = NewProject.Researches.LastOrDefault();
        }

        #endregion
    }
}
