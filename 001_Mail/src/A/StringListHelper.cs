using System.Collections.Generic;
using System.Globalization;

namespace A
{
    public static class StringListHelper
    {
        /// <summary>
        /// The culture name of the list that matches the user's UI language (by full name, else by
        /// language), or the fallback when none does.
        /// </summary>
        public static string FindUserLanguage(List<string> languages, string fallback)
        {
            CultureInfo user = CultureInfo.CurrentUICulture;
            foreach (string language in languages ?? new List<string>())
            {
                if (language == user.Name)
                {
                    return language;
                }
            }
            foreach (string language in languages ?? new List<string>())
            {
                try
                {
                    if (new CultureInfo(language).TwoLetterISOLanguageName == user.TwoLetterISOLanguageName)
                    {
                        return language;
                    }
                }
                catch (CultureNotFoundException)
                {
                }
            }
            return fallback;
        }
    }
}
