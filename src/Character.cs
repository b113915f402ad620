/// <summary>
/// Serializable save record holding player position, rotation quaternion parts, health, ammo,
/// money, stars, level and menu and settings flags.
/// </summary>
[System.Serializable]
public class Character {
	public string name;
	public string namePrefab;
	public float _x;
	public float _y;
	public float _z;
	public float _xRot;
	public float _yRot;
	public float _zRot;
	public float _wRot;
	public int _health;
	public int _fireCount;
	public int _levelNumber;
	public int _currentPlanet;
	public int _moneyCount;
	public int _bulletCount;
	public int _bulletCountRifle;
	public int _currentStar;
	public float _additionalTime;
	public bool _isWaitScene;
	public int _countLaunchGame;
	public bool _isRatingClicked;
	public bool _isActive;
	public bool _IsGotBat;
	public bool _IsStartGameMenu = true;
	public bool _IsFirstStartScene = true;

	/// <summary>
	/// Default camera sensitivities for the X and Y axes.
	/// </summary>
	public float _cameraSensX = 4f;
	public float _cameraSensY = 2f;

	public bool _isGameOver = true;

	public bool _IsBriefCaseInHand = true;

	public bool _IsGotPistol = true;

	public int _currentLang;
}
