/*
 * Supplies a property's category caption by looking up the given key in a resource dictionary of
 * the named assembly, using the current culture, and handing the text to the standard category
 * attribute.
 */
using System.ComponentModel;
using WPFLocalizeExtension.Engine;

namespace Core.Localization.Attributes
{
    [System.AttributeUsage(System.AttributeTargets.Property)]
    public class LocalizableCategoryAttribute : CategoryAttribute
    {
        /// <summary>
        /// The lookup runs once, during construction, so a later culture change does not alter this
        /// instance's category.
        /// </summary>
        public LocalizableCategoryAttribute(string assembly, string resourceDictionary, string localizableValue)
            : base(Localize(assembly, resourceDictionary, localizableValue))
        {
        }

        private static string Localize(string assembly, string resourceDictionary, string localizableValue)
        {
            var localizedObject = LocalizeDictionary.Instance.GetLocalizedObject(assembly, resourceDictionary,
                                                                                 localizableValue,
                                                                                 LocalizeDictionary.CurrentCulture);

            // When no localized object is found, the key itself is used as the category text.
            return localizedObject != null ? localizedObject.ToString() : localizableValue;
        }
    }
}
