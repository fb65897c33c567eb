/*
 * Demonstrates I2 localization: Start caches the language list, asks Google Translate to translate
 * a sample sentence, and logs the "Wealth" term two ways.
 */
using UnityEngine;
using System.Collections.Generic;
using I2.Loc;

public class LocalizeController : MonoBehaviour {

	List<string> languages;

	void Start()
	{
		languages = LocalizationManager.GetAllLanguages(true);
		// Reads indexes 0 and 5, so the list needs at least six languages; TranslateReady receives
		// the result.
		GoogleTranslation.Translate("An Apple a Day Keeps the Doctor Away", LocalizationManager.GetLanguageCode(languages[0]), LocalizationManager.GetLanguageCode(languages[5]), TranslateReady);
		Debug.Log("TT1: " + ScriptLocalization.Get("Wealth"));
		string value = string.Empty;
        if (LocalizationManager.TryGetTermTranslation("Wealth", out value))
        {
            Debug.Log("TT2: " + value);
		}
	}

	public void ChangeLanguage(int _index)
	{
		// _index must be a valid position in the list cached by Start.
		LocalizationManager.CurrentLanguage = languages[_index];
	}

	public void TranslateReady(string _word)
	{
		Debug.Log("W: " + _word);
	}
}
