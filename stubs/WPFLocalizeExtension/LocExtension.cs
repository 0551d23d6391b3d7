// Stand-in for WPFLocalizeExtension's LocExtension (the library is not served here): resolves an
// "Assembly:Dictionary:Key" key in the LocalizeDictionary's culture.
using WPFLocalizeExtension.Engine;

namespace WPFLocalizeExtension.Extensions
{
    public class LocExtension
    {
        private readonly string _key;

        public LocExtension(string key)
        {
            _key = key;
        }

        /// <summary>
        /// Gives the localized value, or the type's default when the key cannot be resolved.
        /// </summary>
        public bool ResolveLocalizedValue<TValue>(out TValue resolvedValue)
        {
            string[] parts = _key.Split(':');
            object value = parts.Length == 3
                               ? LocalizeDictionary.Instance.GetLocalizedObject(parts[0], parts[1], parts[2], LocalizeDictionary.Instance.Culture)
                               : null;

            resolvedValue = value is TValue ? (TValue)value : default(TValue);
            return value is TValue;
        }
    }
}
