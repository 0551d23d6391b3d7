/*
 * Gives a class or property a display name taken from a resource dictionary of the named assembly
 * in the current culture, using the same lookup as the localizable category attribute.
 */
using System.ComponentModel;
using WPFLocalizeExtension.Engine;

namespace Core.Localization.Attributes
{
    [System.AttributeUsage(System.AttributeTargets.Class | System.AttributeTargets.Property)]
    public class LocalizableDisplayNameAttribute : DisplayNameAttribute
    {
        /// <summary>
        /// The name is fixed when the instance is built, so a culture change afterwards shows only
        /// on newly constructed instances.
        /// </summary>
        public LocalizableDisplayNameAttribute(string assembly, string resourceDictionary, string localizableValue)
            : base (Localize(assembly, resourceDictionary, localizableValue))
        {
        }

        private static string Localize(string assembly, string resourceDictionary, string localizableValue)
        {
            var localizedObject = LocalizeDictionary.Instance.GetLocalizedObject(assembly, resourceDictionary,
                                                                                 localizableValue,
                                                                                 LocalizeDictionary.CurrentCulture);

            // A missing entry yields the key text, so the display name falls back to the raw key.
            return localizedObject != null ? localizedObject.ToString() : localizableValue;
        }
    }
}
