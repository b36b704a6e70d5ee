/*
 * Keeps a Text showing the localized string for key, fetched every frame so a changed key shows at
 * once. Start picks French, Dutch or Italian from the system language, or English otherwise.
 */
using UnityEngine;

public class TextFromDialougSystem : MonoBehaviour {

	public UnityEngine.UI.Text text;
	public string key;
	private SmartLocalization.LanguageManager languageManager;

	private void Start(){
		languageManager = SmartLocalization.LanguageManager.Instance;


		switch (UnityEngine.Application.systemLanguage) {
		case SystemLanguage.French:
			/*System Language is French*/
			languageManager.ChangeLanguage ("fr");
			break;
		case SystemLanguage.Dutch:
			/*System Language is Nederlands*/
			languageManager.ChangeLanguage ("nl");
			break;
		case SystemLanguage.Italian:
			/*System Language is Italian*/
			languageManager.ChangeLanguage ("it");
			break;
		default:
			languageManager.ChangeLanguage ("en");
			break;
		}
	}

	private void Update(){
		if (key != "") {
			text.text = languageManager.GetTextValue (key);
		}


	}
}
