// Stand-in for I2 Localization's TermData (plug-in): one term's translations, one per language.
namespace I2.Loc
{
    /// <summary>A term and its text in each language, indexed like LocalizationManager's language list.</summary>
    public class TermData
    {
        /// <summary>The text per language; an entry is null or empty where the term has no text in that language.</summary>
        public string[] Languages = new string[0];
    }
}
