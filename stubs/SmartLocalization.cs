// Replacement for SmartLocalization's LanguageManager: loads a language's key=value file from the
// game's Resources folder in the build output and answers its texts by key.
using System;
using System.Collections.Generic;
using System.IO;

namespace SmartLocalization
{
    public class LanguageManager
    {
        static LanguageManager s_instance;

        readonly Dictionary<string, string> m_texts = new Dictionary<string, string>();

        public static LanguageManager Instance
        {
            get { return s_instance ?? (s_instance = new LanguageManager()); }
        }

        public void ChangeLanguage(string languageCode)
        {
            m_texts.Clear();
            foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", languageCode + ".txt")))
            {
                int split = line.IndexOf('=');
                if (split > 0)
                    m_texts[line.Substring(0, split)] = line.Substring(split + 1);
            }
        }

        /// <summary>
        /// The loaded language's text for the key, or null when it has none.
        /// </summary>
        public string GetTextValue(string key)
        {
            return m_texts.TryGetValue(key, out string text) ? text : null;
        }
    }
}
