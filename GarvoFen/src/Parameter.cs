using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace ParameterManager
{
    /// <summary>
    /// A named set of string values kept under HKCU\Sylarel\Parameters\name. Format replaces each
    /// {P@Key} in a text with the value of Key.
    /// </summary>
    public class Parameter
    {
        private string _Name;
        private Dictionary<string, string> _Values = new Dictionary<string, string>();

        public Parameter(string Name, bool Load)
        {
            _Name = Name;
            if (Load)
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey("Sylarel\\Parameters\\" + Name))
                {
                    if (key != null)
                    {
                        foreach (string valueName in key.GetValueNames())
                            _Values[valueName] = Convert.ToString(key.GetValue(valueName));
                    }
                }
            }
        }

        /// <summary>
        /// Unknown {P@Key} placeholders are left as they are.
        /// </summary>
        public string Format(string Text)
        {
            string SonucDeger = Text;
            foreach (KeyValuePair<string, string> pair in _Values)
                SonucDeger = SonucDeger.Replace("{P@" + pair.Key + "}", pair.Value);
            return SonucDeger;
        }
    }
}
