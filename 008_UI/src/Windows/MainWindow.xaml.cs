/*
 * Code-behind for the main window that handles the project commands (new, open, save, save as,
 * close), adding and removing researches, PDF export and the options dialogs, all acting on the
 * project held in the application's dependency container. Every handler that would discard the
 * current project first calls TrySafeClosing when that project is dirty; that call may run the
 * Save command and then judge success by whether IsDirty was cleared. The CanExecute handlers
 * enable commands only when a project, a current research or modified options exist. On load the
 * window subscribes to option changes and forces one notification, so the cases grid and the PDF
 * exporter get the current options and every later change.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows;
using System.Windows.Input;
using Core.Logic;
using Microsoft.Win32;

using UI.Properties;
using UI.Resources.Controls;
using UI.Windows.Dialogs;
using UI.Windows.Wizards;

namespace UI.Windows
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MainWindow"/> class.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the application instance.
        /// </summary>
        public App AppCore
        {
            // The cast throws InvalidCastException if the running application object is not an
            // App.
            get { return (App) Application.Current; }
        }

        #endregion

        #region Event handlers

        private void NewCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Short-circuit order matters: the save prompt is shown only for an existing dirty
            // project, and a false result (Cancel, or a save that left the project dirty) aborts
            // the command before the wizard opens.
            if (AppCore.DependencyContainer.Project != null && AppCore.DependencyContainer.Project.IsDirty && TrySafeClosing() == false)
            {
                return;
            }

            var dialog = new NewProjectWizardWindow(AppCore.ModelManager.Models)
                             {Owner = this, WindowStartupLocation = WindowStartupLocation.CenterOwner};
            // Only a true dialog result replaces the project; cancelling the wizard keeps the
            // current one loaded.
            if (dialog.ShowDialog().Value)
            {
                // The old project is dropped without saving here, because its unsaved changes were
                // already dealt with by the prompt above.
                AppCore.DependencyContainer.Project = dialog.NewProject;
                ResearchesListBox.SelectedItem = AppCore.DependencyContainer.Project.CurrentResearch;

                // Reveals the research panel when it is auto-hidden so the new project's
                // researches are visible; closing a project hides it again.
                if (ResearchArea.IsAutoHidden)
                {
                    ResearchArea.ToggleAutoHide();
                }
            }
        }

        private void OpenCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (AppCore.DependencyContainer.Project != null && AppCore.DependencyContainer.Project.IsDirty && TrySafeClosing() == false)
            {
                return;
            }

            // FilterIndex is 1-based, so 2 preselects the project file filter rather than all
            // files.
            var dialog = new OpenFileDialog {Title = "Choose location...", Filter = "All files (*.*)|*.*|Project files (*.raeproj)|*.raeproj", FilterIndex = 2};
            if (dialog.ShowDialog().Value)
            {
                try
                {
                    // The assignment happens only if LoadProject returns, so a load that throws
                    // leaves the previous project in place.
                    AppCore.DependencyContainer.Project = AppCore.SerializationManager.LoadProject(dialog.FileName);
                }
                catch (SerializationException exception)
                {
                    // A file that holds no project leaves the current project open.
                    MessageBox.Show(exception.Message, AppCore.LocalizationManager.Localize("RAE:Strings:Warning"), MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
                // Selects the last research of the loaded project, or null when it has none.
                ResearchesListBox.SelectedItem = AppCore.DependencyContainer.Project.Researches.LastOrDefault();

                if (ResearchArea.IsAutoHidden)
                {
                    ResearchArea.ToggleAutoHide();
                }
            }
        }

        private void SaveCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                // Writes to the project's stored Path, which Save As sets; IsDirty is cleared only
                // after the write succeeds, so a failed save keeps the project dirty.
                AppCore.SerializationManager.SaveProject(AppCore.DependencyContainer.Project, AppCore.DependencyContainer.Project.Path);
                AppCore.DependencyContainer.Project.IsDirty = false;
            }
            catch (UnauthorizedAccessException)
            {
                // Only access-denied errors are turned into a message here; other exceptions from
                // SaveProject are not caught in this handler.
                var caption = AppCore.LocalizationManager.Localize("RAE:Strings:Warning");
                var messageBoxText = AppCore.LocalizationManager.Localize("RAE:Strings:TEXT_Access_denied");
                MessageBox.Show(messageBoxText, caption, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void SaveCommandCanExecuted(object sender, CanExecuteRoutedEventArgs e)
        {
            // Save is enabled only for an existing project with unsaved changes, so a freshly
            // saved project greys it out.
            e.CanExecute = AppCore.DependencyContainer.Project != null && AppCore.DependencyContainer.Project.IsDirty;
        }

        private void SaveAsCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var dialog = new SaveFileDialog {Title = "Choose location...", Filter = "All files (*.*)|*.*|Project files (*.raeproj)|*.raeproj", FilterIndex = 2};
            if (dialog.ShowDialog(this).Value)
            {
                try
                {
                    AppCore.SerializationManager.SaveProject(AppCore.DependencyContainer.Project, dialog.FileName);
                    // Path and IsDirty change only after SaveProject succeeds, so a failed Save As
                    // keeps the old path and later Save calls still write there.
                    AppCore.DependencyContainer.Project.Path = dialog.FileName;
                    AppCore.DependencyContainer.Project.IsDirty = false;
                }
                catch (UnauthorizedAccessException)
                {
                    var caption = AppCore.LocalizationManager.Localize("RAE:Strings:Warning");
                    var messageBoxText = AppCore.LocalizationManager.Localize("RAE:Strings:TEXT_Access_denied");
                    MessageBox.Show(messageBoxText, caption, MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        private void CloseCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The condition reduces to "not dirty, or the save prompt allowed closing"; it reads
            // Project without a null check.
            if (AppCore.DependencyContainer.Project.IsDirty == false || (AppCore.DependencyContainer.Project.IsDirty && TrySafeClosing()))
            {
                // Clearing the project and then hiding both panels mirrors New and Open, which
                // reveal the research panel.
                AppCore.DependencyContainer.Project = null;

                if (ResearchArea.IsAutoHidden == false)
                {
                    ResearchArea.ToggleAutoHide();
                }
                if (InformationArea.IsAutoHidden == false)
                {
                    InformationArea.ToggleAutoHide();
                }
            }
        }

        private void NotNullProjectRequirementCommandCanExecuted(object sender, CanExecuteRoutedEventArgs e)
        {
            // Shared CanExecute for commands that need any loaded project.
            e.CanExecute = AppCore.DependencyContainer.Project != null;
        }

        private void NotNullResearchRequirementCommandCanExecuted(object sender, CanExecuteRoutedEventArgs e)
        {
            // Shared CanExecute for commands that also need a selected current research, such as
            // removal and export.
            e.CanExecute = (AppCore.DependencyContainer.Project != null) && (AppCore.DependencyContainer.Project.CurrentResearch != null);
        }

        private void AddResearchCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The using block disposes the wizard once its modal dialog has closed, whatever the
            // result.
            using (var dialog = new NewResearchWizardWindow(AppCore.ModelManager.Models) {Owner = this, WindowStartupLocation = WindowStartupLocation.CenterOwner})
            {
                if (dialog.ShowDialog().Value)
                {
                    // The new research is appended, then selected as the last item, and the
                    // project is marked dirty so Save becomes available.
                    AppCore.DependencyContainer.Project.Researches.Add(dialog.NewResearch);
                    ResearchesListBox.SelectedItem = AppCore.DependencyContainer.Project.Researches.LastOrDefault();
                    AppCore.DependencyContainer.Project.IsDirty = true;
                }
            }
        }

        private void RemoveResearchCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var caption = AppCore.LocalizationManager.Localize("RAE:Strings:Warning");
            var messageBoxText = AppCore.LocalizationManager.Localize("RAE:Strings:TEXT_Remove_research");

            var dialog = new WarningMessageBox(caption, messageBoxText);
            // The removal is handed to WarningMessageBox.Show as a callback instead of running
            // here.
            dialog.Show(() =>
            {
                // Removes the current research, then selects whichever research is now last, or
                // null if the list is empty.
                AppCore.DependencyContainer.Project.Researches.Remove(AppCore.DependencyContainer.Project.CurrentResearch);
                ResearchesListBox.SelectedItem = AppCore.DependencyContainer.Project.Researches.LastOrDefault();
                if (AppCore.DependencyContainer.Project.Researches.Count == 0)
                {
                    // With no researches left, the cases grid is reset with the true flag.
                    CasesSubstitutableDataGrid.ResetColumns(true);
                }

                AppCore.DependencyContainer.Project.IsDirty = true;
            });
        }

        private void ExportToPdfCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Export and the offer to open the file are wrapped in one action, so they can run
            // directly or behind the empty-research warning.
            Action act = () =>
                         {
                             var fileDialog = new SaveFileDialog {Title = "Choose location...", Filter = "All files (*.*)|*.*|PDF files (*.pdf)|*.pdf", FilterIndex = 2};
                             if (fileDialog.ShowDialog(this).Value)
                             {
                                 AppCore.PdfExportManager.Export(AppCore.DependencyContainer.Project.CurrentResearch, fileDialog.FileName);

                                 var caption = AppCore.LocalizationManager.Localize("RAE:Strings:Confirmation");
                                 var messageBoxText = AppCore.LocalizationManager.Localize("RAE:Strings:TEXT_external_viewer");
                                 // Process.Start with a file name opens the PDF in the program
                                 // associated with that file type; the start is passed as a
                                 // callback to the confirmation box.
                                 new WarningMessageBox(caption, messageBoxText).Show(() => Process.Start(fileDialog.FileName));
                             }
                         };

            var warningCaption = AppCore.LocalizationManager.Localize("RAE:Strings:Warning");
            var warningText = AppCore.LocalizationManager.Localize("RAE:Strings:TEXT_Export_empty_research");
            // A research with zero cases sends the export through the warning box first; one or
            // more cases export straight away.
            if (AppCore.DependencyContainer.Project.CurrentResearch.Cases.Count == 0)
            {
                new WarningMessageBox(warningCaption, warningText).Show(act);
            }
            else
            {
                act();
            }
        }

        private void ShowOptionsCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var form = new OptionsWindow(AppCore.OptionsManager.GetOptions()) {Owner = this, WindowStartupLocation = WindowStartupLocation.CenterOwner};
            // Options are applied and saved only when the dialog returns true and the edited
            // options report IsModified.
            if (form.ShowDialog().Value && form.Options.IsModified)
            {
                // The path is plain concatenation: with a base directory of "C:\App\" and a
                // setting of "options.xml", the file is "C:\App\options.xml".
                var defaultFileName = string.Format("{0}{1}", AppDomain.CurrentDomain.BaseDirectory, Settings.Default.OptionsFilePath);

                // Options are updated before saving so the saved file holds the new values.
                AppCore.OptionsManager.UpdateOptions(form.Options);
                AppCore.OptionsManager.SaveOptions(defaultFileName);
            }
        }

        private void ShowImportExportOptionsDialogCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var form = new ImportExportDialogWindow(AppCore.OptionsManager, AppCore.LocalizationManager) {Owner = this, WindowStartupLocation = WindowStartupLocation.CenterOwner};
            if (form.ShowDialog().Value)
            {
                // The import dialog works on the options manager directly, so a forced
                // notification pushes the result to subscribers such as
                // OptionsManagerOptionsChanged.
                AppCore.OptionsManager.ForceNotifyOptionsSubscribers();
            }
        }

        private void ResetToDefaultOptionsCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var caption = AppCore.LocalizationManager.Localize("RAE:Strings:Warning");
            var messageBoxText = AppCore.LocalizationManager.Localize("RAE:Strings:TEXT_Reset_to_defaults");
            new WarningMessageBox(caption, messageBoxText).Show(() =>
                                                                    {
                                                                        var defaultFileName = string.Format("{0}{1}", AppDomain.CurrentDomain.BaseDirectory, Settings.Default.OptionsFilePath);

                                                                        // Default options are built with the localization
                                                                        // manager, then replace the current options and
                                                                        // overwrite the same options file.
                                                                        AppCore.OptionsManager.UpdateOptions(Core.Logic.Options.Options.CreateDefaultOptions(AppCore.LocalizationManager));
                                                                        AppCore.OptionsManager.SaveOptions(defaultFileName);
                                                                    });
        }

        private void ResetToDefaultOptionsCommandCanExecuted(object sender, CanExecuteRoutedEventArgs e)
        {
            // Reset is enabled only while the current options differ from defaults, as reported by
            // IsModified.
            e.CanExecute = AppCore.OptionsManager.GetOptions().IsModified;
        }

        /// <summary>
        /// Asks whether to save a dirty project before it is discarded. Returns false when the user
        /// picks Cancel, or picks Yes and the project is still unsaved afterwards; else true, so the
        /// caller goes ahead.
        /// </summary>
        private bool TrySafeClosing()
        {
            var caption = AppCore.LocalizationManager.Localize("RAE:Strings:Warning");
            var messageBoxText = AppCore.LocalizationManager.Localize("RAE:Strings:TEXT_Save_project");
            // Yes saves and continues, No continues without saving, Cancel stops the caller.
            var result = MessageBox.Show(messageBoxText, caption, MessageBoxButton.YesNoCancel, MessageBoxImage.Warning);

            if (result != MessageBoxResult.Cancel)
            {
                if (result == MessageBoxResult.Yes)
                {
                    // Runs the routed Save command; since its handler turns access-denied errors
                    // into a message, success is judged by IsDirty afterwards: a good save returns
                    // true, a denied one leaves IsDirty true and returns false.
                    ApplicationCommands.Save.Execute(null, null);
                    return AppCore.DependencyContainer.Project.IsDirty == false;
                }
            }
            else
            {
                return false;
            }

            // Reached only for No, which lets the caller discard the unsaved project.
            return true;
        }

        private void ThisWindowLoaded(object sender, RoutedEventArgs e)
        {
            // Subscribing before the forced notification ensures the handler receives the options
            // that are current when the window loads.
            AppCore.OptionsManager.OptionsChanged += OptionsManagerOptionsChanged;
            AppCore.OptionsManager.ForceNotifyOptionsSubscribers();
        }

        private void WindowClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Closing is cancelled only for a dirty project whose save prompt returns false; a
            // missing or clean project closes at once.
            e.Cancel = AppCore.DependencyContainer.Project != null &&
                       AppCore.DependencyContainer.Project.IsDirty &&
                       (TrySafeClosing() == false);
        }

        private void OptionsManagerOptionsChanged(object sender, Core.Logic.OptionsManager.OptionsChangedEventArgs e)
        {
            // Keywords and id autogeneration are pushed to the grid on every notification,
            // including the forced ones.
            CasesSubstitutableDataGrid.SetKeywords(e.NewOptions.Keywords);
            CasesSubstitutableDataGrid.SetIdAutogeneration(e.NewOptions.IdAutogeneration);
            // Columns are reset only when IdAutogeneration actually changed; a notification
            // without previous options never resets them.
            if (e.OldOptions != null && e.NewOptions.IdAutogeneration != e.OldOptions.IdAutogeneration)
            {
                CasesSubstitutableDataGrid.ResetColumns(false);
            }

            // The PDF exporter's font follows the options, so later exports use the new font.
            AppCore.PdfExportManager.SetFont(e.NewOptions.Font);
        }

        #endregion

        #region Static commands instances

        /// <summary>
        /// Command to add new research.
        /// </summary>
        public static readonly RoutedCommand AddResearchCommand = new RoutedCommand(
            "AddResearchCommand",
            typeof(MainWindow),
            new InputGestureCollection { new KeyGesture(Key.A, ModifierKeys.Control) });
        /// <summary>
        /// Command to remove current research.
        /// </summary>
        public static readonly RoutedCommand RemoveCurrentResearchCommand = new RoutedCommand(
            "RemoveCurrentResearchCommand",
            typeof(MainWindow),
            new InputGestureCollection { new KeyGesture(Key.R, ModifierKeys.Control) });
        /// <summary>
        /// Command to show options.
        /// </summary>
        public static readonly RoutedCommand ShowOptionsCommand = new RoutedCommand("ShowOptionsCommand", typeof(MainWindow));
        /// <summary>
        /// Command to show import/export options dialog.
        /// </summary>
        public static readonly RoutedCommand ShowImportExportOptionsDialogCommand = new RoutedCommand("ShowImportExportOptionsDialogCommand", typeof(MainWindow));
        /// <summary>
        /// Command to load default option values.
        /// </summary>
        public static readonly RoutedCommand ResetToDefaultOptionsCommand = new RoutedCommand("ResetToDefaultOptionsCommand", typeof(MainWindow));
        /// <summary>
        /// Command to export current research into PDF.
        /// </summary>
        public static readonly RoutedCommand ExportToPdfCommand = new RoutedCommand("ExportToPdfCommand", typeof(MainWindow));

        #endregion
    }
}
