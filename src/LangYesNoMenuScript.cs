/*
 * Fills the delete-game confirmation dialog's title and its yes and no buttons from TalkigsScript
 * for the current language.
 */
using UnityEngine;
using UnityEngine.UI;

public class LangYesNoMenuScript : MonoBehaviour {
	
	public Text mainTitle, yesT, noT; 
	
	public void SetText()
	{
		mainTitle.text = TalkigsScript.DeleteGameString [GameControllerScript._currentLang];
		yesT.text = TalkigsScript.YesString [GameControllerScript._currentLang];
		noT.text = TalkigsScript.NoString [GameControllerScript._currentLang];
	}
}
