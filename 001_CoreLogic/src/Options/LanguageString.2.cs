using System;

namespace Core.Logic.Options
{
    /// <summary>
    /// Represents a global caption for the <see cref="Option"/> objects
    /// </summary>
    public class LanguageString : Attribute
    {
        /// <summary>
        /// Set once in the constructor, so the caption cannot change after the attribute is
        /// created.
        /// </summary>
        private readonly string _value;

        public LanguageString(string value)
        {
            _value = value;
        }

        /// <summary>
        /// Gets the underlying constant value.
        /// </summary>
        public string Value
        {
            get
            {
                return _value;
            }
        }
    }
}
