/*
 * Defines the user settings that are saved to file and edited in a property grid: interface
 * language, models catalog, keyword list, id autogeneration and export font. The five properties
 * are DataMembers, so DataContractSerializer writes and reads them, and the localizable attributes
 * give each one its label and category in the grid. CreateDefaultOptions builds the starting
 * values, and Clone makes an independent copy that also carries IsModified.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Xceed.Wpf.Toolkit.PropertyGrid.Attributes;
using Core.Localization.Attributes;
using Core.Localization;
using Core.Model.Hierarchy;

namespace Core.Logic.Options
{
    /// <summary>
    /// DataContractSerializer stores enum values by member name, so renaming a member stops saved
    /// files holding the old name from loading; LanguageString gives each member its culture code.
    /// </summary>
    public enum Language
    {
        [LanguageString("en-US")]
        English,
        [LanguageString("ru-RU")]
        Русский
    } ;

    [DataContract]
    [LocalizableDisplayName("RAE", "Strings", "Options")]
    public class Options :ICloneable
    {
        /// <summary>
        /// Has no DataMember attribute, so it is never written to the options file and reads back
        /// as false; only Clone carries it over.
        /// </summary>
        public bool IsModified = false;

        private Language _language = Language.English;
        [LocalizableDisplayName("RAE", "Strings", "Language")]
        [LocalizableCategory("RAE", "Strings", "General")]

        [DataMember]
        public Language Language
        {
            get
            {
                return _language;
            }
            set
            {
                _language = value;
            }
        }

        /// <summary>
        /// CreateDefaultOptions sets this to ".".
        /// </summary>
        private string _modelsCatalog;
        [DataMember]
        [LocalizableDisplayName("RAE", "Strings", "Models_catalog")]
        [LocalizableCategory("RAE", "Strings", "General")]
        public string ModelsCatalog
        {
            get 
            {
                return _modelsCatalog;
            }
            set
            {
                _modelsCatalog = value;
            }
        }

        /// <summary>
        /// Stays null when a loaded file has no Keywords element, and Clone keeps that null rather
        /// than making an empty list.
        /// </summary>
        private List<string> _keywords = null;
        [DataMember]
        [LocalizableDisplayName("RAE", "Strings", "Keywords")]
        [LocalizableCategory("RAE", "Strings", "Models")]
        public List<string> Keywords
        {
            get
            {
                return _keywords;
            }
            set
            {
                _keywords = value;
            }
        }

        private bool _idAutogeneration;
        [DataMember]
        [LocalizableDisplayName("RAE", "Strings", "Id_autogeneration")]
        [LocalizableCategory("RAE", "Strings", "Models")]
        public bool IdAutogeneration
        {
            get
            {
                return _idAutogeneration;
            }
            set
            {
                _idAutogeneration = value;
            }
        }

        /// <summary>
        /// The grid offers this property only the names from FontNamesItemsSource; the default is
        /// Calibri.
        /// </summary>
        private string _font;
        [DataMember]
        [LocalizableDisplayName("RAE", "Strings", "Font")]
        [ItemsSource(typeof(FontNamesItemsSource))]
        [LocalizableCategory("RAE", "Strings", "Export")]
        public string Font
        {
            get
            {
                return _font;
            }
            set
            {
                _font = value;
            }
        }

        /// <summary>
        /// Each keyword is localized when this runs, so the words depend on the language the
        /// localization manager is using at that moment and do not change if the language changes
        /// later.
        /// </summary>
        public static Options CreateDefaultOptions(LocalizationManager localizationManager)
        {
            List<string> defaultKeywords = new List<string> { localizationManager.Localize("RAE:Strings:Not"), 
                localizationManager.Localize("RAE:Strings:More"), localizationManager.Localize("RAE:Strings:Less"), 
                localizationManager.Localize("RAE:Strings:As_well_as"), localizationManager.Localize("RAE:Strings:Part"),
                localizationManager.Localize("RAE:Strings:Substitution"), localizationManager.Localize("RAE:Strings:Other_then"), 
                localizationManager.Localize("RAE:Strings:Early"), localizationManager.Localize("RAE:Strings:Late"), 
                localizationManager.Localize("RAE:Strings:Before"), localizationManager.Localize("RAE:Strings:After") };

            Options defaultOptions = new Options()
            {
                Language = Core.Logic.Options.Language.English,
                ModelsCatalog = ".",     
                Keywords = defaultKeywords, 
                IdAutogeneration = true,
                Font= "Calibri"
            };

            return defaultOptions;
        }

        /// <summary>
        /// Keywords is copied into a new list, so changing the list through one copy leaves the
        /// other as it was.
        /// </summary>
        public Options Clone()
        {
            return new Options()
            {
                Language = Language,
                ModelsCatalog = ModelsCatalog,
                Keywords = Keywords == null ? null : new List<string>(Keywords),
                IdAutogeneration = IdAutogeneration,
                Font = Font,
                IsModified = IsModified
            };
        }

        #region ICloneable Members
        /// <summary>
        /// Explicit implementation, so the typed Clone returns Options without a cast while
        /// ICloneable callers get the same copy as object.
        /// </summary>
        object ICloneable.Clone()
        {
            return Clone();
        }
        #endregion
    }
}
