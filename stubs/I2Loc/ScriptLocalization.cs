// Stand-in for I2 Localization's ScriptLocalization (plug-in): a term's text in the current language.
namespace I2.Loc
{
    public static class ScriptLocalization
    {
        /// <summary>The term's text in the current language, or null when it has none.</summary>
        public static string Get(string Term)
        {
            return LocalizationManager.GetTranslation(Term);
        }
    }
}
