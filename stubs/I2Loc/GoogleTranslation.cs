// Stand-in for I2 Localization's GoogleTranslation (plug-in; an online service, not reached here): hands the text back untranslated.
using System;

namespace I2.Loc
{
    public static class GoogleTranslation
    {
        /// <summary>Calls back at once with the text unchanged.</summary>
        public static void Translate(string text, string LanguageCodeFrom, string LanguageCodeTo, Action<string> OnTranslationReady)
        {
            if (OnTranslationReady != null)
            {
                OnTranslationReady(text);
            }
        }
    }
}
