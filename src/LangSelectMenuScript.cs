/*
 * Labels the language selection menu, meaning its title, the three language buttons and the return
 * button, with each name shown in the currently selected language from TalkigsScript.
 */
using UnityEngine;
using UnityEngine.UI;

public class LangSelectMenuScript : MonoBehaviour {
	
	public Text mainTitle,langEng, langRus, langEsp, returnT; 
	
	public void SetText()
	{
		mainTitle.text = TalkigsScript.GameLanguageString [GameControllerScript._currentLang];
		langEng.text = TalkigsScript.GameLanguageEngString [GameControllerScript._currentLang];
		langRus.text = TalkigsScript.GameLanguageRusString [GameControllerScript._currentLang];
		langEsp.text = TalkigsScript.GameLanguageEspString [GameControllerScript._currentLang];
		returnT.text = TalkigsScript.ReturnString [GameControllerScript._currentLang];
	}
}
