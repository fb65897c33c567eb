// Stand-in for I2 Localization's Localize component (plug-in): writes its term's text, in the current language, into the Text on the same GameObject.
using UnityEngine;
using UnityEngine.UI;

namespace I2.Loc
{
    /// <summary>Keeps a term; whenever the term is set, the component is enabled or the language changes, the term's text goes into the Text.</summary>
    public class Localize : MonoBehaviour
    {
        private string mTerm = string.Empty;

        public string Term
        {
            get { return mTerm; }
            set { SetTerm(value); }
        }

        public void SetTerm(string primary)
        {
            mTerm = primary ?? string.Empty;
            OnLocalize();
        }

        private void OnEnable()
        {
            OnLocalize();
        }

        /// <summary>Writes the translation into the Text; an unknown term leaves the text as it is.</summary>
        internal void OnLocalize()
        {
            if (string.IsNullOrEmpty(mTerm))
            {
                return;
            }
            string translation;
            if (!LocalizationManager.TryGetTermTranslation(mTerm, out translation))
            {
                return;
            }
            Text text = GetComponent<Text>();
            if (text != null)
            {
                text.text = translation;
            }
        }
    }
}
