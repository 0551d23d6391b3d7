/*
 * Reads the LanguageString attribute on an enum member and returns its text, or null when the
 * member has none.
 */
using System;

namespace Core.Logic.Options
{
    public static class LanguageStringEnumExtensions
    {
        public static string GetStringValue(this Enum value)
        {
            string output = null;
            Type type = value.GetType();
            var fi = type.GetField(value.ToString());
            LanguageString[] attrs = fi.GetCustomAttributes(typeof(LanguageString), false) as LanguageString[];
            // Only the first matching attribute's Value is used, and inherited attributes are not
            // searched because inherit is false.
            if (attrs.Length > 0)
            {
                output = attrs[0].Value;
            }
            return output;
        }
    }
}
