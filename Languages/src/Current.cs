/*
 * Holds the process-wide active ILanguage and finds candidates by reflection over this assembly's
 * exported types. On the first read of Language with nothing assigned, GetLanguages creates every
 * exported class implementing ILanguage, and the first one whose IsDefault is true is cached;
 * assigning Language replaces the cached value directly.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Languages
{
    public class Current
    {
        private static ILanguage _Language;
        private Current()
        {
        }
        public static ILanguage Language
        {
            get
            {
                // If no candidate reports IsDefault, the field stays null, so every later read
                // repeats the full scan and returns null.
                if (_Language == null)
                {
                    List<ILanguage> languages = GetLanguages();
                    for (int i = 0; i < languages.Count; i++)
                    {
                        if (languages[i].IsDefault)
                        {
                            _Language = languages[i];
                            return _Language;
                        }
                    }
                }
                return _Language;
            }
            set
            {
                _Language = value;
            }
        }
        public static List<ILanguage> GetLanguages()
        {
            List<ILanguage> languages = new List<ILanguage>();
            Type[] types = Assembly.GetExecutingAssembly().GetExportedTypes();
            foreach (Type oType in types)
            {
                // GetInterface looks the interface up by its name string.
                if (oType.IsClass && oType.GetInterface("ILanguage") != null)
                {
                    try
                    {
                        // Types without a public parameterless constructor, or whose constructor
                        // throws, end up in the empty catch and are left out of the list.
                        object oObject = Activator.CreateInstance(oType);
                        ILanguage output = (ILanguage)oObject;

                        if (output != null)
                        {
                            languages.Add(output);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            return languages;
        }
    }
}
