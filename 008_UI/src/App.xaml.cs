/*
 * Holds the application-wide managers and sets them up at startup. The model manager is built with
 * the localization manager, the options manager is wired to a change handler, and options are
 * loaded from a file under the application base directory. If that load fails with an I/O, access
 * or serialization error, defaults are applied and written back to the same path. Each options
 * change re-localizes when the language differs, and reloads models when the catalog differs; both
 * also happen when there were no previous options.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;

using Core.Logic;
using Core.Localization;
using Core.Logic.Options;

using UI.Wrappers;

namespace UI
{
	/// <summary>
	/// Interaction logic App.xaml
	/// </summary>
	public partial class App : Application
	{
        private readonly OptionsManager _optionsManager = new OptionsManager();
        private readonly LocalizationManager _localizationManager = new LocalizationManager();
        private readonly DependencyContainer _dependencyContainer = new DependencyContainer();
        /// <summary>
        /// Created on first read of SerializationManager or PdfExportManager; no instance exists
        /// until then.
        /// </summary>
        private readonly Lazy<SerializationManager> _serializationManager = new Lazy<SerializationManager>();
        private readonly Lazy<PdfExportManager> _pdfExportManager = new Lazy<PdfExportManager>();
        
        /// <summary>
        /// Null until ApplicationStartup runs, so ModelManager returns null before startup.
        /// </summary>
        private ModelManager _modelManager;

        #region Properties

        public ModelManager ModelManager
        {
            get { return _modelManager; }
        }

        public OptionsManager OptionsManager
        {
            get { return _optionsManager; }
        }

        public LocalizationManager LocalizationManager
        {
            get { return _localizationManager; }
        }

        public SerializationManager SerializationManager
        {
            get { return _serializationManager.Value; }
        }

        public PdfExportManager PdfExportManager
        {
            get { return _pdfExportManager.Value; }
        }

        public DependencyContainer DependencyContainer
        {
            get { return _dependencyContainer; }
        }

        #endregion

        #region Methods

		private void ApplicationStartup(object sender, StartupEventArgs e)
		{
            _modelManager = new ModelManager(_localizationManager);
            // Subscribed before loading and before the default-options fallback, so any
            // OptionsChanged raised by those calls reaches the handler. The handler calls
            // ModelManager.Load, so _modelManager must already exist.
            _optionsManager.OptionsChanged += OptionsManagerOptionsChanged;

            var optionsCurrentPath = string.Format("{0}{1}", AppDomain.CurrentDomain.BaseDirectory, UI.Properties.Settings.Default.OptionsFilePath);

            try
            {
                _optionsManager.LoadOptions(optionsCurrentPath);
            }
            catch (Exception exception) when (exception is System.IO.IOException || exception is UnauthorizedAccessException ||
                                              exception is System.Runtime.Serialization.SerializationException)
            {
                MessageBox.Show("Your settings file is corrupted or can`t be found. Default settings would be installed.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                // Defaults are built with the localization manager and then saved, so the next
                // start finds a readable file.
                _optionsManager.UpdateOptions(Options.CreateDefaultOptions(_localizationManager));
                _optionsManager.SaveOptions(optionsCurrentPath);
            }
        }

        private void OptionsManagerOptionsChanged(object sender, OptionsManager.OptionsChangedEventArgs e)
		{
			// Null OldOptions marks the first options set, which always gets the locale applied.
			if (e.OldOptions == null || e.NewOptions.Language != e.OldOptions.Language)
			{
                LocalizationManager.SetLocale(CultureInfo.GetCultureInfo(e.NewOptions.Language.GetStringValue()));
                // Replaces the keyword list with each keyword passed through Localize under the
                // locale just set, keeping order and count.
                e.NewOptions.Keywords = e.NewOptions.Keywords.Select(keyword => LocalizationManager.Localize(keyword)).ToList();
			}

			if(e.OldOptions == null || e.NewOptions.ModelsCatalog != e.OldOptions.ModelsCatalog)
			{   
                ModelManager.Load(e.NewOptions.ModelsCatalog);
			}
		}
        #endregion
    }
}
