/*
 * Tests ModelManager.Load against a temporary folder holding copies of three model assemblies and
 * their ru satellites, checking model names and column names and types in English, then names read
 * after switching the locale to ru-RU. A second test loads a path that was never created and
 * expects no models. The assembly attribute turns off parallel runs across the whole test
 * assembly, so the locale switches here and in LocalizationTests never overlap.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Core.Localization;
using Core.Logic;
using Core.Model.Column;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RAE.Tests
{
    public class ModelsTests
    {
        /// <summary>
        /// A folder holding only the model assemblies and their Russian satellites, as a models
        /// folder would.
        /// </summary>
        private static string CreateModelsFolder()
        {
            var baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
            // GetRandomFileName only makes up a name; CreateDirectory then creates both this
            // folder and its ru subfolder in one call.
            var folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(folder, "ru"));
            foreach (var name in new[] { "Model.FMEA", "Model.General", "Model.HAZOP" })
            {
                File.Copy(Path.Combine(baseDirectory, name + ".dll"), Path.Combine(folder, name + ".dll"));
                // Satellite assemblies live in a subfolder named after the culture and are named
                // Name.resources.dll, where resource lookup for ru-RU falls back to ru.
                File.Copy(Path.Combine(baseDirectory, "ru", name + ".resources.dll"), Path.Combine(folder, "ru", name + ".resources.dll"));
            }
            return folder;
        }

        [Fact]
        public void LoadFindsTheThreeModelsInBothLanguages()
        {
            var localizationManager = new LocalizationManager();
            localizationManager.SetLocale(CultureInfo.GetCultureInfo("en-US"));
            var modelManager = new ModelManager(localizationManager);

            modelManager.Load(CreateModelsFolder());

            // ToDictionary throws on a repeated name, so this line also requires every model name
            // to be unique.
            var models = modelManager.Models.ToDictionary(model => model.Name);
            // Dictionary order is not guaranteed, so the keys are sorted before comparing.
            Assert.Equal(new[] { "FMEA", "General", "HAZOP" }, models.Keys.OrderBy(name => name));
            Assert.Equal(new[] { "Id:Number", "Remarks:Text", "Comments:Text" },
                         models["General"].Columns.Select(column => column.Name + ":" + column.Type));
            Assert.Equal(new[] { "Object", "Component", "Failure mode", "Failure effect", "Failure detection method" },
                         models["FMEA"].Columns.Select(column => column.Name));
            Assert.All(models["FMEA"].Columns, column => Assert.Equal(ColumnType.Tree, column.Type));
            // HAZOP is checked by count and by three positions: the first column, the third (a
            // Keyword column) and the ninth (an Element column).
            var hazop = models["HAZOP"].Columns.ToList();
            Assert.Equal(9, hazop.Count);
            Assert.Equal("Element", hazop[0].Name);
            Assert.Equal("Keyword:Keyword", hazop[2].Name + ":" + hazop[2].Type);
            Assert.Equal("Responsible person:Element", hazop[8].Name + ":" + hazop[8].Type);

            localizationManager.SetLocale(CultureInfo.GetCultureInfo("ru-RU"));
            try
            {
                // Models are read from the manager again after the switch, so the General model's
                // name must now come out in Russian.
                Assert.Contains("Общая", modelManager.Models.Select(model => model.Name));
                // This reuses a model object gathered while the locale was English, so it shows
                // that column names are looked up on each read rather than fixed at load.
                Assert.Equal("Объект", models["FMEA"].Columns.First().Name);
            }
            finally
            {
                localizationManager.SetLocale(CultureInfo.GetCultureInfo("en-US"));
            }
        }

        [Fact]
        public void AMissingFolderGivesNoModels()
        {
            var modelManager = new ModelManager(new LocalizationManager());

            // A random name under the temp folder stands for a missing catalogue; Load must return
            // without throwing for Assert.Empty to run.
            modelManager.Load(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));

            Assert.Empty(modelManager.Models);
        }
    }
}
