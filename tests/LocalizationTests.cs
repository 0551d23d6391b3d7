/*
 * Checks that the default options' keywords follow the LocalizationManager's locale: the fourth
 * English keyword is compared, then the full list of eleven after switching to ru-RU. The finally
 * block restores en-US even when the list comparison fails.
 */
using System.Globalization;
using Core.Localization;
using Core.Logic.Options;
using Xunit;

namespace RAE.Tests
{
    public class LocalizationTests
    {
        [Fact]
        public void DefaultKeywordsFollowTheLanguage()
        {
            var localizationManager = new LocalizationManager();
            localizationManager.SetLocale(CultureInfo.GetCultureInfo("en-US"));
            Assert.Equal("As well as", Options.CreateDefaultOptions(localizationManager).Keywords[3]);

            localizationManager.SetLocale(CultureInfo.GetCultureInfo("ru-RU"));
            try
            {
                var keywords = Options.CreateDefaultOptions(localizationManager).Keywords;
                Assert.Equal(new[] { "Не", "Больше", "Меньше", "Так же как", "Часть", "Замена", "Иначе чем", "Раньше", "Позже", "До", "После" }, keywords);
            }
            finally
            {
                localizationManager.SetLocale(CultureInfo.GetCultureInfo("en-US"));
            }
        }
    }
}
