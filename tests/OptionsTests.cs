/*
 * Tests OptionsManager: loading a missing file, the order and contents of the OptionsChanged
 * event, that the stored options are kept apart from both the caller's object and what GetOptions
 * returns, a save-and-load round trip through a temporary file, and the culture names of the
 * Language values.
 */
using System.Collections.Generic;
using System.IO;
using Core.Logic;
using Core.Logic.Options;
using Xunit;

namespace RAE.Tests
{
    public class OptionsTests
    {
        [Fact]
        public void LoadingAMissingFileThrowsFileNotFound()
        {
            // Assert.Throws requires this exact type, so a subclass or a wrapping exception fails
            // the test.
            Assert.Throws<FileNotFoundException>(() => new OptionsManager().LoadOptions(Path.Combine(Path.GetTempPath(), "missing-options.xml")));
        }

        [Fact]
        public void UpdateTellsSubscribersBeforeStoringAndHandsOutCopies()
        {
            var manager = new OptionsManager();
            var first = new Options { ModelsCatalog = "first" };
            manager.UpdateOptions(first);
            var second = new Options { ModelsCatalog = "second", Keywords = new List<string> { "More" } };
            OptionsManager.OptionsChangedEventArgs seen = null;
            string heldDuringEvent = null;
            // The handler reads GetOptions while the event runs, capturing which options the
            // manager holds at that moment.
            manager.OptionsChanged += (sender, e) =>
            {
                seen = e;
                heldDuringEvent = manager.GetOptions().ModelsCatalog;
            };

            manager.UpdateOptions(second);

            Assert.Equal("first", seen.OldOptions.ModelsCatalog);
            // NewOptions must be the very object passed in, while OldOptions only needs matching
            // content.
            Assert.Same(second, seen.NewOptions);
            // The manager still holding first during the event shows that subscribers are told
            // before the new options are stored.
            Assert.Equal("first", heldDuringEvent);
            manager.GetOptions().ModelsCatalog = "changed";
            second.ModelsCatalog = "changed too";
            // Neither changing the returned options nor changing the passed-in object reaches what
            // the manager holds, so it keeps its own copy and GetOptions hands out another one.
            Assert.Equal("second", manager.GetOptions().ModelsCatalog);
            manager.GetOptions().Keywords.Add("Less");
            second.Keywords.Add("Late");
            // The keyword list is copied too: adding to either list still leaves the stored list
            // as just More.
            Assert.Equal(new[] { "More" }, manager.GetOptions().Keywords);
        }

        [Fact]
        public void SavedOptionsLoadBack()
        {
            var path = Path.GetTempFileName();
            var saving = new OptionsManager();
            saving.UpdateOptions(new Options
            {
                Language = Language.Русский,
                ModelsCatalog = "models",
                Keywords = new List<string> { "More", "Less" },
                IdAutogeneration = true,
                Font = "Arial"
            });
            saving.SaveOptions(path);

            // A separate manager loads the file, so every value checked below can only come from
            // the saved file.
            var loading = new OptionsManager();
            loading.LoadOptions(path);
            var options = loading.GetOptions();

            Assert.Equal(Language.Русский, options.Language);
            Assert.Equal("models", options.ModelsCatalog);
            Assert.Equal(new[] { "More", "Less" }, options.Keywords);
            Assert.True(options.IdAutogeneration);
            Assert.Equal("Arial", options.Font);
            File.Delete(path);
        }

        [Fact]
        public void LanguageNamesItsCulture()
        {
            // GetStringValue gives each Language value's culture name in the form
            // CultureInfo.GetCultureInfo accepts.
            Assert.Equal("ru-RU", Language.Русский.GetStringValue());
            Assert.Equal("en-US", Language.English.GetStringValue());
        }
    }
}
