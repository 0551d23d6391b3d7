// Stand-in for WPFLocalizeExtension's LocalizeDictionary (the library is not served here):
// looks keys up in the embedded .resx resources of the named assembly.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;

namespace WPFLocalizeExtension.Engine
{
    public class LocalizeDictionary
    {
        private static readonly LocalizeDictionary _instance = new LocalizeDictionary();

        private readonly Dictionary<string, ResourceManager> _resourceManagers = new Dictionary<string, ResourceManager>();

        private LocalizeDictionary()
        {
            Culture = CultureInfo.CurrentUICulture;
        }

        public static LocalizeDictionary Instance
        {
            get { return _instance; }
        }

        public static CultureInfo CurrentCulture
        {
            get { return _instance.Culture; }
        }

        /// <summary>
        /// Setting Culture here only stores the value and updates no bound targets, unlike
        /// WPFLocalizeExtension, whose setter notifies its localized bindings so they refresh in
        /// the new culture.
        /// </summary>
        public CultureInfo Culture { get; set; }

        /// <summary>
        /// Returns the value of the key in the dictionary (an embedded resource named
        /// "….dictionary.resources") of the assembly, or null when any of them is unknown.
        /// </summary>
        public object GetLocalizedObject(string assembly, string dictionary, string key, CultureInfo culture)
        {
            ResourceManager resourceManager;
            string managerKey = assembly + ":" + dictionary;
            lock (_resourceManagers)
            {
                if (!_resourceManagers.TryGetValue(managerKey, out resourceManager))
                {
                    resourceManager = CreateResourceManager(assembly, dictionary);
                    _resourceManagers[managerKey] = resourceManager;
                }
            }

            return resourceManager == null ? null : resourceManager.GetObject(key, culture);
        }

        private static ResourceManager CreateResourceManager(string assemblyName, string dictionary)
        {
            Assembly assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == assemblyName);
            if (assembly == null)
            {
                try
                {
                    assembly = Assembly.Load(assemblyName);
                }
                catch (IOException)
                {
                    return null;
                }
            }

            const string extension = ".resources";
            string resourceName = assembly.GetManifestResourceNames()
                .FirstOrDefault(name => name == dictionary + extension || name.EndsWith("." + dictionary + extension));

            return resourceName == null
                       ? null
                       : new ResourceManager(resourceName.Substring(0, resourceName.Length - extension.Length), assembly);
        }
    }
}
