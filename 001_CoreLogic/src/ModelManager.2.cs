using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using Core.Localization;
using Core.Model;

namespace Core.Logic
{
    /// <summary>
    /// Loads examination models from a folder through MEF.
    /// </summary>
    public class ModelManager
    {
        private CompositionContainer _container;
        private readonly LocalizationManager _localizationManager;

        public ModelManager(LocalizationManager localizationManager)
        {
            _localizationManager = localizationManager;
        }

        [ImportMany]
        public IEnumerable<IExaminationModel> Models { get; private set; }

        public void Load(string modelsPath)
        {
            var modelCatalog = new AggregateCatalog();

            try
            {
                modelCatalog.Catalogs.Add(new DirectoryCatalog(modelsPath));
            }
            catch (DirectoryNotFoundException)
            {
                // Empty list, not null, so Models stays enumerable when the folder is missing.
                Models = new List<IExaminationModel>();
                return;
            }

            _container = new CompositionContainer(modelCatalog);
            // Must precede ComposeParts so models importing LocalizationManager can be satisfied.
            _container.ComposeExportedValue(_localizationManager);

            try
            {
                _container.ComposeParts(this);
            }
            catch (CompositionException)
            {
                // Any composition failure reaches callers as FileLoadException.
                throw new FileLoadException();
            }
        }
    }
}
