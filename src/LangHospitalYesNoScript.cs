/*
 * Fills the hospital yes/no dialog's title and buttons with TalkigsScript strings for the current
 * language index.
 */
using UnityEngine;
using UnityEngine.UI;

public class LangHospitalYesNoScript : MonoBehaviour {
	
	public Text mainTitle, yesT, noT; 
	
	public void SetText()
	{
		mainTitle.text = TalkigsScript.HospitalCureAskString [GameControllerScript._currentLang];
		yesT.text = TalkigsScript.YesString [GameControllerScript._currentLang];
		noT.text = TalkigsScript.NoString [GameControllerScript._currentLang];
	}
}
