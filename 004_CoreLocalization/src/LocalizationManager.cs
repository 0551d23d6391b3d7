/*
 * Sets the culture on the WPFLocalizeExtension shared dictionary instance, so later Localize calls
 * resolve keys against that culture.
 */
using System.Globalization;
using WPFLocalizeExtension.Engine;
using WPFLocalizeExtension.Extensions;

namespace Core.Localization
{
    public class LocalizationManager
    {
        public void SetLocale(CultureInfo culture)
        {
            LocalizeDictionary.Instance.Culture = culture;
        }

        public string Localize(string localizable)
        {
            string localized;
            LocExtension locExtension = new LocExtension(localizable);
            locExtension.ResolveLocalizedValue<string>(out localized);
            // If lookup yields null, the key text itself is returned, so a non-null key never
            // produces null.
            return localized ?? localizable;
        }
    }
}
