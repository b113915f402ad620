/*
 * Fills the gas-station yes/no dialog's title and buttons with TalkigsScript strings for the
 * current language index.
 */
using UnityEngine;
using UnityEngine.UI;

public class LangGasStationYesNoScript : MonoBehaviour {
	
	public Text mainTitle, yesT, noT; 
	
	public void SetText()
	{
		mainTitle.text = TalkigsScript.GasStationAskString [GameControllerScript._currentLang];
		yesT.text = TalkigsScript.YesString [GameControllerScript._currentLang];
		noT.text = TalkigsScript.NoString [GameControllerScript._currentLang];
	}
}
