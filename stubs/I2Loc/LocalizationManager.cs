// Stand-in for I2 Localization's LocalizationManager (plug-in): holds the languages and terms that the game's I2Utility loads, and looks terms up in the current language.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace I2.Loc
{
    /// <summary>The languages and terms, and the current language.</summary>
    public static class LocalizationManager
    {
        private static readonly List<string> languageNames = new List<string>();
        private static readonly List<string> languageCodes = new List<string>();
        private static readonly Dictionary<string, TermData> terms = new Dictionary<string, TermData>();
        private static string currentLanguage;

        static LocalizationManager()
        {
            Engine.ResetHook += Clear;
        }

        /// <summary>
        /// The current language's name. Until one is set, the first language; setting a name (or code)
        /// not loaded yet is kept and takes effect once that language is added. Live Localize components re-apply their term.
        /// </summary>
        public static string CurrentLanguage
        {
            get
            {
                int index = CurrentLanguageIndex();
                if (index >= 0)
                {
                    return languageNames[index];
                }
                return currentLanguage ?? string.Empty;
            }
            set
            {
                int index = FindLanguage(value);
                string name = index >= 0 ? languageNames[index] : value;
                if (name == currentLanguage)
                {
                    return;
                }
                currentLanguage = name;
                LocalizeAll();
            }
        }

        /// <summary>The names of all languages, in the order they were added.</summary>
        public static List<string> GetAllLanguages(bool SkipDisabled = true)
        {
            return new List<string>(languageNames);
        }

        /// <summary>The code of the named language, or "" when the language is unknown.</summary>
        public static string GetLanguageCode(string language)
        {
            int index = languageNames.IndexOf(language);
            return index >= 0 ? languageCodes[index] : string.Empty;
        }

        /// <summary>The term's text in the current language; false when the term is unknown or has no text there.</summary>
        public static bool TryGetTermTranslation(string Term, out string Translation)
        {
            Translation = null;
            TermData data = GetTermData(Term);
            int index = CurrentLanguageIndex();
            if (data == null || index < 0 || index >= data.Languages.Length)
            {
                return false;
            }
            Translation = data.Languages[index];
            return !string.IsNullOrEmpty(Translation);
        }

        /// <summary>The term's text in the current language, or null.</summary>
        internal static string GetTranslation(string Term)
        {
            string translation;
            return TryGetTermTranslation(Term, out translation) ? translation : null;
        }

        /// <summary>The term's data, or null when the term is unknown.</summary>
        public static TermData GetTermData(string term)
        {
            TermData data;
            if (term != null && terms.TryGetValue(term, out data))
            {
                return data;
            }
            return null;
        }

        // Loading surface for the game's I2Utility (I2 itself reads its language sources here).

        /// <summary>Adds a language (name and ISO code) if not there yet; returns its index.</summary>
        public static int AddLanguage(string name, string code)
        {
            int index = languageNames.IndexOf(name);
            if (index >= 0)
            {
                if (!string.IsNullOrEmpty(code))
                {
                    languageCodes[index] = code;
                }
                return index;
            }
            languageNames.Add(name);
            languageCodes.Add(code ?? string.Empty);
            return languageNames.Count - 1;
        }

        /// <summary>Sets the term's text in the language (the language is added, without a code, if missing).</summary>
        public static void AddTerm(string term, string language, string text)
        {
            int index = AddLanguage(language, null);
            TermData data;
            if (!terms.TryGetValue(term, out data))
            {
                data = new TermData();
                terms[term] = data;
            }
            if (data.Languages.Length < languageNames.Count)
            {
                string[] grown = new string[languageNames.Count];
                Array.Copy(data.Languages, grown, data.Languages.Length);
                data.Languages = grown;
            }
            data.Languages[index] = text;
        }

        /// <summary>Forgets all languages and terms (the engine's reset does this too).</summary>
        public static void Clear()
        {
            languageNames.Clear();
            languageCodes.Clear();
            terms.Clear();
            currentLanguage = null;
        }

        private static int FindLanguage(string nameOrCode)
        {
            if (string.IsNullOrEmpty(nameOrCode))
            {
                return -1;
            }
            int index = languageNames.IndexOf(nameOrCode);
            if (index < 0)
            {
                index = languageCodes.IndexOf(nameOrCode);
            }
            return index;
        }

        private static int CurrentLanguageIndex()
        {
            if (languageNames.Count == 0)
            {
                return -1;
            }
            int index = FindLanguage(currentLanguage);
            return index >= 0 ? index : 0;
        }

        private static void LocalizeAll()
        {
            foreach (Localize localize in new List<Localize>(Engine.Live<Localize>()))
            {
                localize.OnLocalize();
            }
        }
    }
}
