/*
 * Checks the Languages library. When Current.Language is cleared it falls back to English,
 * GetLanguages returns exactly English and Turkish, and every string property of ILanguage is
 * filled in and differs between the two.
 */
using System.Collections.Generic;
using System.Reflection;
using Languages;
using Xunit;

namespace Tests
{
    public class LanguagesTests
    {
        [Fact]
        public void EnglishIsTheDefaultAmongEnglishAndTurkish()
        {
            Current.Language = null;

            Assert.IsType<English>(Current.Language);
            List<ILanguage> languages = Current.GetLanguages();
            Assert.Equal(2, languages.Count);
            Assert.Contains(languages, language => language is English);
            Assert.Contains(languages, language => language is Turkish);
        }

        [Fact]
        public void EveryStringIsReadInBothLanguages()
        {
            foreach (PropertyInfo property in typeof(ILanguage).GetProperties())
            {
                if (property.PropertyType != typeof(string))
                    continue;
                string english = (string)property.GetValue(new English(), null);
                string turkish = (string)property.GetValue(new Turkish(), null);

                Assert.False(string.IsNullOrEmpty(english), property.Name);
                Assert.False(string.IsNullOrEmpty(turkish), property.Name);
                // A string that reads the same in both languages is treated as an untranslated
                // entry.
                Assert.True(english != turkish, property.Name);
            }
        }
    }
}
