/*
 * Sets the main menu title and its play, options, exit and map labels from TalkigsScript tables
 * indexed by the current language. The text changes only when SetText is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class LangMainMenuScript : MonoBehaviour {

	public Text mainTitle, playGame, options,exitGame, mapGame; 

	public void SetText()
	{
		mainTitle.text = TalkigsScript.GameMenuString [GameControllerScript._currentLang];
		playGame.text = TalkigsScript.PlayGameString [GameControllerScript._currentLang];
		options.text = TalkigsScript.OptionsString [GameControllerScript._currentLang];
		exitGame.text = TalkigsScript.ExitGameString [GameControllerScript._currentLang];
		mapGame.text = TalkigsScript.MapGameString [GameControllerScript._currentLang];
	}
}
