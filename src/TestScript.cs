/*
 * Each frame writes two static counters, read from other classes, into two UI Text labels as text.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestScript : MonoBehaviour {
	
	public Text textZomnCount;
	public Text textZomnKilledCount;
	
	void Update () {
		
		textZomnCount.text =  ZombieScript._CurrentZombieCount.ToString();

		
		textZomnKilledCount.text = ZombieZoneScript._ZombieKilledInZoneCount.ToString();
	}
}
