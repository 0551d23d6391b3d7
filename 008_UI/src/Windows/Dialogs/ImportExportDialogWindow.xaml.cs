/*
 * Lets the user import options from a chosen file or export the current ones through the
 * OptionsManager passed in, with the window title and button captions localized once at
 * construction. Import loads the file and then writes the loaded options to the program's options
 * file beside the executable before setting DialogResult. A SerializationException during loading
 * shows an error box and returns before anything is saved, so DialogResult stays unset. Export
 * only saves the current options to the chosen path.
 */
using System;
using System.Runtime.Serialization;
using System.Windows;

using Microsoft.Win32;

using Core.Localization;
using Core.Logic;

using UI.Properties;

namespace UI.Windows.Dialogs
{
    /// <summary>
    /// Interaction logic for ImportExportDialogWindow.xaml
    /// </summary>
    public partial class ImportExportDialogWindow : Window
    {
        /// <summary>
        /// Each filter entry is display text and pattern separated by a bar; FilterIndex is
        /// one-based, so the 2 used by both dialogs preselects the xml entry.
        /// </summary>
        private const string OptionsFilter = "All files (*.*)|*.*|Options files (*.xml)|*.xml";

        private readonly OptionsManager _optionsManager;

        public ImportExportDialogWindow(OptionsManager optionsManager, LocalizationManager localizationManager)
        {
            _optionsManager = optionsManager;

            InitializeComponent();

            Title = localizationManager.Localize("RAE:Strings:Import_export_options");
            ImportButton.Content = localizationManager.Localize("RAE:Strings:Import");
            ExportButton.Content = localizationManager.Localize("RAE:Strings:Export");
        }

        private void ImportButtonClick(object sender, RoutedEventArgs e)
        {
            var dialog = new OpenFileDialog {Title = "Choose location...", Filter = OptionsFilter, FilterIndex = 2};
            // ShowDialog returns a nullable bool, and cancelling gives false, which skips the
            // whole import.
            if (dialog.ShowDialog(this).Value)
            {
                // The imported options become the program's options file, as the Options dialog
                // saves them. DialogResult true tells the caller to notify the subscribers.
                try
                {
                    _optionsManager.LoadOptions(dialog.FileName);
                }
                catch (SerializationException exception)
                {
                    // A file that holds no options leaves the current options in place.
                    MessageBox.Show(exception.Message, Title, MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
                // The base directory ends with a separator, so plain concatenation with
                // OptionsFilePath (Options.xml by default) names that file inside the program's
                // folder.
                _optionsManager.SaveOptions(string.Format("{0}{1}", AppDomain.CurrentDomain.BaseDirectory, Settings.Default.OptionsFilePath));
                // Setting DialogResult on a window opened with ShowDialog also closes it.
                DialogResult = true;
            }
        }

        private void ExportButtonClick(object sender, RoutedEventArgs e)
        {
            var dialog = new SaveFileDialog {Title = "Choose location...", Filter = OptionsFilter, FilterIndex = 2};
            if (dialog.ShowDialog(this).Value)
            {
                // Export leaves DialogResult unset, so the window stays open.
                _optionsManager.SaveOptions(dialog.FileName);
            }
        }
    }
}
