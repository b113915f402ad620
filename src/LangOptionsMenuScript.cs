/*
 * Sets the options menu title and its language, delete-game and return labels from TalkigsScript
 * tables for the current language index.
 */
using UnityEngine;
using UnityEngine.UI;

public class LangOptionsMenuScript : MonoBehaviour {
	
	public Text mainTitle, lang, deleteGame, returnT; 
	
	public void SetText()
	{
		mainTitle.text = TalkigsScript.GameMenuOptionsString [GameControllerScript._currentLang];
		lang.text = TalkigsScript.LanguageString [GameControllerScript._currentLang];
		deleteGame.text = TalkigsScript.DeleteGameString [GameControllerScript._currentLang];
		returnT.text = TalkigsScript.ReturnString [GameControllerScript._currentLang];
	}
}
