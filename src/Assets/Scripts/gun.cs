/*
 * Runs a touch-screen target-shooting game from one MonoBehaviour. It stores unlocks and settings
 * in PlayerPrefs, draws every menu and the HUD in OnGUI, loads numbered level scenes with a
 * countdown, and handles aiming and firing. Update turns touch or mouse input into a static
 * joystick offset (joyTouch), or reads the accelerometer, and changes clamped yaw and pitch angles
 * on the transform. It also sets triggerOn from the fire zone, and LateUpdate starts shotBullet
 * once the gun is not busy. The coroutines GunOff, GunOn and GunReload slide the sight texture
 * between two Y positions and hold isBusy while it moves. Flags such as mainMenuOn, storeOn,
 * isStoped, isPaused, bagOn and completeOn choose which panels OnGUI draws and which input blocks
 * Update runs.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]

public class classGun : MonoBehaviour 
{
	
	// user defined variables
	
	
	public int joystickOn = 1;
	/// <summary>
	/// Multiplies both accelerometer and joystick aim deltas. The option menus can only set 0.4, 1
	/// or 2.4, and Start replaces any other value with 1. That includes the 0 that
	/// PlayerPrefs.GetFloat returns when the key has never been written.
	/// </summary>
	public float sensetivity = 1f;

	public Texture areaTexture;
	public Texture touchTexture;
	
	/// <summary>
	/// Start overwrites this with (90, 90) divided by uiScaleFactor, so the inspector value does
	/// not survive into play. It is measured from the bottom-left, like touch and mouse positions.
	/// </summary>
	public Vector2 joystickPosition = new Vector2(10f, 10f);
	/// <summary>
	/// Per-axis multipliers that UpdateJoystick applies to joystickAxis to produce joystickValue.
	/// </summary>
	public Vector2 speed = new Vector2(2, 100);
	
	/// <summary>
	/// Start sets zoneRadius, touchSize and deadZone from design sizes of 82, 30 and 20 divided by
	/// uiScaleFactor. On a 960-pixel-high screen they become 164, 60 and 40 pixels.
	/// </summary>
	public float zoneRadius;
	public float touchSize;
	/// <summary>
	/// Joystick offsets whose squared length is within deadZone squared give a zero axis in
	/// UpdateJoystick. It does not affect aiming, which reads joyTouch directly.
	/// </summary>
	public float deadZone;
	
	/// <summary>
	/// Subtracted from zoneRadius to give the farthest the knob can travel. Half of it also widens
	/// the circle in which a new touch captures the joystick.
	/// </summary>
	public float touchSizeCoef;
	/// <summary>
	/// Recomputed on every unpaused Update from sensetivity. It is halved when isScoped is set.
	/// </summary>
	public float joySensitivity;

	/// <summary>
	/// Per-axis output of UpdateJoystick after the dead zone is removed and the value rescaled by
	/// the travel radius.
	/// </summary>
	protected Vector2 joystickAxis;
	protected Vector2 joystickValue;

	/// <summary>
	/// Static knob offset in pixels from _joystickCenter, limited by OnTouchDown to a radius of
	/// zoneRadius - touchSizeCoef. The joystick aim code multiplies it directly, and OnGUI uses it
	/// to place the knob.
	/// </summary>
	static public Vector2 joyTouch;
	
	/// <summary>
	/// Copied from joystickPosition in Start and kept in input coordinates with y up. OnGUI flips
	/// it with Screen.height - y when drawing.
	/// </summary>
	private Vector2 _joystickCenter;
	[SerializeField]
	private Vector2 _smoothing = new Vector2(20f, 20f);
	/// <summary>
	/// fingerId of the touch that owns the joystick, or -1 when no touch does. On non-mobile
	/// platforms the value 1 stands for the Fire1 button being held.
	/// </summary>
	private int _joystickIndex = -1;
	/// <summary>
	/// Set when the owning touch is released. ResetJoystick then runs every frame until the knob
	/// reaches zero and clears the flag.
	/// </summary>
	private bool _enaReset;
	private bool _enaZoom;

	public GameObject explosion1;
		
	/// <summary>
	/// Ratio of 480 to the screen height, set in Awake. Design sizes are divided by it, so on a
	/// 1080-high screen the factor is about 0.444 and a 124-unit button becomes about 279 pixels.
	/// Being static, it is shared by every instance.
	/// </summary>
	static public float uiScaleFactor;
	public float perfectHeight;
	
	public Texture veniette;
	public Texture texTimerBG;
	public Texture texScoreBG;
	public Texture texButtonsFire;
	public Texture texButtonsReload;
	
	public Texture texButtonsBag;
	public Texture texButtonsPause;
	public Texture texButtonsUnpause;
	public Texture texButtonsArrowR; 
	public Texture texButtonsArrowL;
	
	public Texture textGamePaused;
	
	public Texture textGetMore;
	public Texture textTooBad;
	public Texture textGoodJob;
	public Texture textYou;
	public Texture texButtonsRepeat;
	public Texture texButtonsNext;
	public Texture texButtonsMain;
	public Texture texButtonsOptionsSmall;
	
	public float updateInterval = 0.5F;
	private float accum = 0; 
	private int frames = 0; 
	private float timeleft; 
	
	
	//Shot flash parameters
	public float shakeAmplitude = 0.02f;
	
	public AudioClip[] soundFireSlots;
	public AudioClip[] soundReloadSlots;
	public AudioClip soundHitMetal;
	public AudioClip click;
	public AudioClip triggerEmpty;
	
	/// <summary>
	/// Indexed by sightType, which InitializeGunAttributes sets to gunType - 1. It therefore needs
	/// one texture for each gun type in use.
	/// </summary>
	public Texture[] gunSight;
	public int sightType = 1;
	
	/// <summary>
	/// Static. It is set for each gun in InitializeGunAttributes and halves the joystick aim rate
	/// when true.
	/// </summary>
	static public bool isScoped = false;
	static public bool scopeSmall = false;
	static public float scopeFOV;
	
	/// <summary>
	/// Shots are allowed only while magazineAmmo is above 0. OnGUI picks the magazine background
	/// only for capacities of 30, 20, 10 or 1.
	/// </summary>
	public int magazineCapacity;
	
	public float gunPatterning;
	public float shotDelay;
	
	public bool storeOn = false;
	public Texture texRounds;
	public Texture texRoundsBG30;
	public Texture texRoundsBG20;
	public Texture texRoundsBG10;
	public Texture texRoundsBG1;
	
	/// <summary>
	/// Design-unit height hidden from the top of the rounds strip. Update derives it each frame
	/// from magazineAmmo.
	/// </summary>
	public float roundsClipFactor;
	public float roundsPercent;
	public float roundsTexSizeY;
	public float roundsTexSizeX;
	public float roundsPosX;
	public float roundsPosY;
	
	
	
	public int magazineAmmo;
	
	public Texture MainBG;
	public Texture btnPlay;
	public Texture btnSelectJoystick;
	public Texture btnSelectAccel;
	public Texture btnSensetivity;
	public Texture btnRadio;
	
	public Texture btnOptions;
	public Texture btnStore;
	
	public Texture menuBG;
	public Texture firstMenuBG;
	
	public Texture loadingBG;
	public Texture btnExit;
	public Texture btnBack;
	public Texture btnGoToStore;
	public Texture btnUnlockGuns;
	public Texture btnUnlockGunsUnlocked;
	
	/// <summary>
	/// Gun slots are addressed in threes per bag page as pageNumber*3 - 3 to pageNumber*3 - 1. The
	/// arrays must therefore hold at least pageNumberMax*3 entries.
	/// </summary>
	public Texture[] btnGun;
	public Texture[] btnGunLocked;
	/// <summary>
	/// Maps a bag slot index to the gunType value that the slot selects.
	/// </summary>
	public int[] gunSlots;
	public int pageNumber = 1;
	public int pageNumberMax = 4;
	/// <summary>
	/// 1 means unlocked. SaveGunsAndLevels writes indices 0 to 14, so the array needs at least 15
	/// entries. LoadGunsAndLevels always sets index 0 to 1.
	/// </summary>
	public int[] gunUnlocked;
	public int gunType = 1;
	/// <summary>
	/// Index into gunUnlocked that unlockAward sets to 1. InitializeLevelParameters sets 1 to 5 for
	/// levels 1 to 5 and 0 for the rest, and 0 points at the gun that is always unlocked.
	/// </summary>
	public int awardGun = 1;
	
	public bool optionsMenuOn = false;
	public bool ingameOptionsMenuOn = false;
	/// <summary>
	/// Added to acceleration.y before it changes angleVert. With the value 0.6 set in Start, a
	/// device reading acceleration.y of -0.6 produces no vertical drift.
	/// </summary>
	public float deviceAngle;
	
	public bool targetMenuOn = false;
	
	public Texture[] btnTarget;
	public Texture[] btnTargetLocked;
	/// <summary>
	/// Level-select slot index to levelNumber, read with the same three-per-page indexing as the
	/// gun slots.
	/// </summary>
	public int[] targetSlots;
	public int[] targetUnlocked;
	/// <summary>
	/// The level menu indexes with targetPageNumber*3 - 3 and up, so this must be at least 1
	/// whenever that menu is drawn. Its starting value comes from the inspector.
	/// </summary>
	public int targetPageNumber;
	public int targetPageNumberMax;
	
	/// <summary>
	/// Width and height of the sight rectangle. InitializeGunAttributes sets both to Screen.height.
	/// gunShake grows them by 15 for one frame and then shrinks them by 5 on each of three frames,
	/// which leaves them back where they started.
	/// </summary>
	public int scopeSpriteResX;
	public int scopeSpriteResY;
	/// <summary>
	/// Screen position of the sight texture. textureY moves between textureYscopeOn, where the
	/// sight is raised, and textureYscopeOff, where it is lowered.
	/// </summary>
	public float textureX;
	public float textureY;
	/// <summary>
	/// 2.2 percent of the sight height. It sets how far the raised sight sits below the top edge
	/// and how much of the lowered sight stays visible.
	/// </summary>
	public float reservePixelsForShake;
	public float textureYscopeOn;
	public float textureYscopeOff;
	
	public GUIStyle mySkin;
	public GUIStyle skinSmallWhiteText;
	public GUIStyle greenText;
	public GUIStyle redText;
	public GUIStyle grayText;
	
	/// <summary>
	/// Found among the child objects in Start. Their ShotFlash, ScopeOn and ScopeOff coroutines are
	/// started from this class.
	/// </summary>
	public classShotFlash childFlashScript;
	public classScope childScopeScript;
	
	/// <summary>
	/// Set while a touch in the fire zone is in the Began or Stationary phase, and cleared by
	/// shotBullet and by touch end. Holding a finger still re-arms it each frame, so fire repeats
	/// as soon as isBusy clears.
	/// </summary>
	public bool triggerOn = false;
	/// <summary>
	/// True while the sight slides, during reload, and for shotDelay after each shot. LateUpdate
	/// will not fire and reload taps are ignored while it is true.
	/// </summary>
	public bool isBusy = false;
	/// <summary>
	/// False while the sight is lowered. OnGUI hides the ammo indicator when it is false.
	/// </summary>
	public bool isOn = true;
	public bool hostageDown = false;
	/// <summary>
	/// Accumulated yaw and pitch in degrees. Both aim modes clamp them, yaw to [-18, 18] and pitch
	/// to [-10, 18], before writing them to the transform.
	/// </summary>
	public float angleHor;
	public float angleVert;
	public bool bagOn = false;
	public bool completeOn = false;
	
	/// <summary>
	/// Whole seconds remaining. It is reset from timeGiven when a level starts and decremented by
	/// countdownTimer.
	/// </summary>
	public int timeLeft;
	public int timeGiven;
	/// <summary>
	/// Running score. Target1 adds 10, Target2 adds 20 and Target3 subtracts 20, so it can go
	/// negative.
	/// </summary>
	public int pointsScoredTotal;
	public int pointsScored;
	public int pointsNeeded;
	public bool levelPassed = false;
	
	/// <summary>
	/// Static. It stops countdown decrements and all aim, fire, reload and bag input, but PauseGame
	/// does not change Time.timeScale.
	/// </summary>
	static public bool isPaused = false;
	/// <summary>
	/// Static. True whenever no level is being played: at startup, after completion, and when
	/// leaving through the pause menu. It blocks input and the HUD, and it stops GunReload from
	/// raising the sight again.
	/// </summary>
	static public bool isStoped = false;
	
	public bool isLoading = false;
	/// <summary>
	/// Used to build the scene name "Level_" + levelNumber. InitializeLevelParameters has settings
	/// only for 1 to 12.
	/// </summary>
	public int levelNumber = 1;
	/// <summary>
	/// When levelNumber equals this or 12, passing the level unlocks nothing further and no Next
	/// button appears. UnlockAllTargets sets it to 12.
	/// </summary>
	public int lastLevel;
	public bool mainMenuOn = true;
	public bool firstMenuOn = true;
	
	/// <summary>
	/// Becomes 1 in UnlockGuns and only chooses which unlock-guns texture the store shows.
	/// SaveGunsAndLevels does not write it.
	/// </summary>
	public int gunsOpen = 0;
	
	public string SKU_GUNS = "05_sniper_time_guns";
	
	

	
	public string googleKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
	


	

	
	
	
	
	
	// internal variables
	
	public Transform ButtonBuy; //store
	
	
	/// <summary>
	/// Ends the countdownTimer loop at its next check. countdownTimer clears it when it starts.
	/// </summary>
	public bool timerStopped = true;
	/// <summary>
	/// Seconds the sight stays lowered in GunReload. It is set for each gun.
	/// </summary>
	public float reloadTime;
	
	/// <summary>
	/// Gun position and forward vector captured at the moment of firing. The delayed second raycast
	/// in shotBullet uses them, so aiming during the flight time does not change where the shot
	/// lands.
	/// </summary>
	public Vector3 gunPrevPos;
	public Vector3 gunPrevRot;
	public RaycastHit hit0;
	public Ray ray0;
	public RaycastHit hit;
	public Ray ray;
	/// <summary>
	/// Seconds between firing and scoring. It is the hit object's world z divided by 700, and it
	/// keeps its previous value when the first raycast hits nothing.
	/// </summary>
	public float bulletFlyTime;
	
	/// <summary>
	/// Each flag is held true for 0.3 s by HighlightGreen or HighlightRed. While true, OnGUI tints
	/// the score background green or red.
	/// </summary>
	public bool targetWasShot = false;
	public bool hostageWasShot = false;
	public Texture BGgreen;
	public Texture BGred;
	
	/// <summary>
	/// Update calls UnlockGuns on every frame in which this object's local y is below 0 while the
	/// main menu is shown.
	/// </summary>
	public GameObject IAPHelper;
	public float width;
	public float height;

	
	
	
	
	// base functins
	public virtual void Awake()
	{
		
		// initialize ui scale factor to locate from every device to any device
		Application.targetFrameRate = 40;
		perfectHeight = 480;
		// perfectHeight is a float, so the division is in floating point. A 480-high screen gives
		// 1 and a 960-high screen gives 0.5.
		uiScaleFactor = perfectHeight/Screen.height;

		
		// Keeping this object alive through Application.LoadLevel is what lets scores, flags and
		// running coroutines carry from the menu into each "Level_N" scene.
		DontDestroyOnLoad (transform.gameObject); //save all scriptable object to all places
	}
	
	public virtual void Start () 
	{
		// Fills gunUnlocked and targetUnlocked by index, so those arrays must already be sized in
		// the inspector (15 and 12 entries) before Start runs.
		LoadGunsAndLevels();
		
		// Exact float comparison works here because the menus only ever assign these same three
		// literals.
		if (sensetivity!=1f && sensetivity!=0.4f && sensetivity!=2.4f) sensetivity = 1f;


		// Example: on a 480-high screen uiScaleFactor is 1, so the joystick centre is at (90, 90)
		// from the bottom-left.
		joystickPosition = new Vector2(90/uiScaleFactor, 90/uiScaleFactor);

		_joystickCenter = joystickPosition;
		_enaReset = false;
		zoneRadius = 82 / uiScaleFactor;
		touchSize = 30 / uiScaleFactor;
		deadZone = 20 / uiScaleFactor;

		// device angle setup

		deviceAngle = 0.6f;
		
		// No level is active until InitializeLevelParameters clears this, so touch handling for a
		// level stays off in the menus.
		isStoped = true;
		
		// These child lookups must happen before GunOff, which calls childScopeScript.ScopeOff
		// immediately.
		childFlashScript = (classShotFlash)GetComponentInChildren(typeof(classShotFlash));
		childScopeScript = (classScope)GetComponentInChildren(typeof(classScope));
		
		// Sets magazine stats and, after them, the sight layout values (textureYscopeOff and the
		// rest) that GunOff needs.
		InitializeGunAttributes();
		
		
		roundsPercent = 100;
		roundsTexSizeY = 180;
		roundsTexSizeX = 33;
		roundsPosX = 14;
		// Not scaled by uiScaleFactor, and recomputed every Update.
		roundsPosY = Screen.height - 296;
		
		
		// textureY has not been set at this point, so the sight slides down from there to
		// textureYscopeOff at 50 pixels per frame. isBusy stays true afterwards, so no firing is
		// possible until a level runs GunOn.
		StartCoroutine(GunOff());
		

	}
	
	public virtual void unlockAward() {
		// Only the Next, Repeat and Main buttons call this, and only after a pass. It saves at
		// once.
		gunUnlocked[awardGun]=1;
		SaveGunsAndLevels();
	}
	
	public virtual void unlockLevel() {
		// Levels are stored from index 0 for level 1, so index levelNumber is the next level's
		// flag. Passing level 3 sets index 3, which unlocks level 4.
		if (levelNumber!=lastLevel && levelNumber != 12) targetUnlocked[levelNumber]=1;
		SaveGunsAndLevels();
	}
	
	public virtual void UnlockGuns() {
		gunsOpen = 1;
		// The save happens before the loop below, so the flags set here reach PlayerPrefs on the
		// next SaveGunsAndLevels call. Update calls this method again on every frame while its
		// condition holds.
		SaveGunsAndLevels();
		// check unlocked
		for (var i = 1; i < 15; i++) gunUnlocked[i] = 1;
	}
	
	public virtual void UnlockAllTargets() {
		// check unlocked
		for (var i = 1; i < 12; i++) targetUnlocked[i] = 1;
		lastLevel = 12;
		SaveGunsAndLevels();
	}
	
	public virtual void SaveGunsAndLevels() {
		// Array index i is stored under the key for gun or level i + 1. The index-0 keys are
		// written but never read back, because loading forces index 0 to 1.
		PlayerPrefs.SetInt ("isGun_1_unlocked", gunUnlocked[0] );
		PlayerPrefs.SetInt ("isGun_2_unlocked", gunUnlocked[1] );
		PlayerPrefs.SetInt ("isGun_3_unlocked", gunUnlocked[2] );
		PlayerPrefs.SetInt ("isGun_4_unlocked", gunUnlocked[3] );
		PlayerPrefs.SetInt ("isGun_5_unlocked", gunUnlocked[4] );
		PlayerPrefs.SetInt ("isGun_6_unlocked", gunUnlocked[5] );
		PlayerPrefs.SetInt ("isGun_7_unlocked", gunUnlocked[6] );
		PlayerPrefs.SetInt ("isGun_8_unlocked", gunUnlocked[7] );
		PlayerPrefs.SetInt ("isGun_9_unlocked", gunUnlocked[8] );
		PlayerPrefs.SetInt ("isGun_10_unlocked", gunUnlocked[9] );
		PlayerPrefs.SetInt ("isGun_11_unlocked", gunUnlocked[10] );
		PlayerPrefs.SetInt ("isGun_12_unlocked", gunUnlocked[11] );
		PlayerPrefs.SetInt ("isGun_13_unlocked", gunUnlocked[12] );
		PlayerPrefs.SetInt ("isGun_14_unlocked", gunUnlocked[13] );
		PlayerPrefs.SetInt ("isGun_15_unlocked", gunUnlocked[14] );
		PlayerPrefs.SetInt ("isJoistickOn", joystickOn );
		// Stores whatever sensetivity holds. Start later replaces any unexpected stored value with
		// 1.
		PlayerPrefs.SetFloat ("Sensetivity", sensetivity );
		PlayerPrefs.SetInt ("isLevel_1_unlocked", targetUnlocked[0] );
		PlayerPrefs.SetInt ("isLevel_2_unlocked", targetUnlocked[1] );
		PlayerPrefs.SetInt ("isLevel_3_unlocked", targetUnlocked[2] );
		PlayerPrefs.SetInt ("isLevel_4_unlocked", targetUnlocked[3] );
		PlayerPrefs.SetInt ("isLevel_5_unlocked", targetUnlocked[4] );
		PlayerPrefs.SetInt ("isLevel_6_unlocked", targetUnlocked[5] );
		PlayerPrefs.SetInt ("isLevel_7_unlocked", targetUnlocked[6] );
		PlayerPrefs.SetInt ("isLevel_8_unlocked", targetUnlocked[7] );
		PlayerPrefs.SetInt ("isLevel_9_unlocked", targetUnlocked[8] );
		PlayerPrefs.SetInt ("isLevel_10_unlocked", targetUnlocked[9] );
		PlayerPrefs.SetInt ("isLevel_11_unlocked", targetUnlocked[10] );
		PlayerPrefs.SetInt ("isLevel_12_unlocked", targetUnlocked[11] );
		
		


	}
	
	public virtual void LoadGunsAndLevels() {
		// Missing keys read as 0, so on a first run only the first gun and the first level are
		// unlocked.
		gunUnlocked[0] = 1;
		gunUnlocked[1] = PlayerPrefs.GetInt("isGun_2_unlocked");
		gunUnlocked[2] = PlayerPrefs.GetInt("isGun_3_unlocked");
		gunUnlocked[3] = PlayerPrefs.GetInt("isGun_4_unlocked");
		gunUnlocked[4] = PlayerPrefs.GetInt("isGun_5_unlocked");
		gunUnlocked[5] = PlayerPrefs.GetInt("isGun_6_unlocked");
		gunUnlocked[6] = PlayerPrefs.GetInt("isGun_7_unlocked");
		gunUnlocked[7] = PlayerPrefs.GetInt("isGun_8_unlocked");
		gunUnlocked[8] = PlayerPrefs.GetInt("isGun_9_unlocked");
		gunUnlocked[9] = PlayerPrefs.GetInt("isGun_10_unlocked");
		gunUnlocked[10] = PlayerPrefs.GetInt("isGun_11_unlocked");
		gunUnlocked[11] = PlayerPrefs.GetInt("isGun_12_unlocked");
		gunUnlocked[12] = PlayerPrefs.GetInt("isGun_13_unlocked");
		gunUnlocked[13] = PlayerPrefs.GetInt("isGun_14_unlocked");
		gunUnlocked[14] = PlayerPrefs.GetInt("isGun_15_unlocked");
		// On a first run this reads 0, which selects accelerometer aiming.
		joystickOn = PlayerPrefs.GetInt("isJoistickOn");
		sensetivity = PlayerPrefs.GetFloat("Sensetivity");
		targetUnlocked[0] = 1;
		targetUnlocked[1] = PlayerPrefs.GetInt("isLevel_2_unlocked");
		targetUnlocked[2] = PlayerPrefs.GetInt("isLevel_3_unlocked");
		targetUnlocked[3] = PlayerPrefs.GetInt("isLevel_4_unlocked");
		targetUnlocked[4] = PlayerPrefs.GetInt("isLevel_5_unlocked");
		targetUnlocked[5] = PlayerPrefs.GetInt("isLevel_6_unlocked");
		targetUnlocked[6] = PlayerPrefs.GetInt("isLevel_7_unlocked");
		targetUnlocked[7] = PlayerPrefs.GetInt("isLevel_8_unlocked");
		targetUnlocked[8] = PlayerPrefs.GetInt("isLevel_9_unlocked");
		targetUnlocked[9] = PlayerPrefs.GetInt("isLevel_10_unlocked");
		targetUnlocked[10] = PlayerPrefs.GetInt("isLevel_11_unlocked");
		targetUnlocked[11] = PlayerPrefs.GetInt("isLevel_12_unlocked");

	}
	
	public virtual IEnumerator SaveAndClose() { //mainmenu
		SaveGunsAndLevels();
		// Waits half a second of scaled game time before quitting.
		yield return new WaitForSeconds (0.5f);
		Application.Quit();
	
	}
	
	public virtual IEnumerator InitializeMainMenu() {
		// The main-menu flags are set after this delay, so the completion or pause panel stays on
		// screen for half a second first. No scene is loaded; OnGUI draws the menus over the
		// current one.
		yield return new WaitForSeconds (0.5f);
		isLoading = true;
		mainMenuOn = true;
		firstMenuOn = true;
		targetMenuOn = false;
		// Keeps the loading overlay up for one second.
		yield return new WaitForSeconds (1);
		isLoading = false;		
	}
	
	public virtual void BackFromStore() { //mainmenu
		// InitializeStore sets mainMenuOn, so this holds whenever the store was opened through it.
		if (mainMenuOn) StartCoroutine(ExitStore1());
		
	}
	
	public virtual IEnumerator InitializeStore() { //store
		// Shows the loading overlay for two seconds before the store appears. The first menu is
		// hidden only at the end.
		isLoading = true;
		mainMenuOn = true;
		targetMenuOn = false;
		yield return new WaitForSeconds (2);
		// Vector3 is a struct, so the position is copied, edited and written back.
		Vector3 buyPosition = ButtonBuy.localPosition;
		buyPosition.x = 0;
		ButtonBuy.localPosition = buyPosition;
		storeOn = true;
		isLoading = false;	
		firstMenuOn = false;
	}
	
	/// <summary>
	/// Leaving the store always returns to the first main-menu page, even when the store was opened
	/// from inside a level.
	/// </summary>
	public virtual IEnumerator ExitStore1() { //mainmenu
		isLoading = true;
		yield return new WaitForSeconds (2);
		isLoading = false;
		Vector3 buyPosition = ButtonBuy.localPosition;
		buyPosition.x = -1000;
		ButtonBuy.localPosition = buyPosition;
		storeOn = false;
		firstMenuOn = true;
	}
	
	public virtual IEnumerator InitializeLevelParameters () {
		// Every branch also resets pointsScoredTotal. A levelNumber outside 1 to 12 matches no
		// branch and keeps the previous level's time, target and award.
		isPaused = false;			 // parameters
		if (levelNumber == 1) 
		{
			timeGiven = 60;
			pointsNeeded = 50;
			pointsScoredTotal = 0;
			// Levels 1 to 5 award gunUnlocked indices 1 to 5. From level 6 on, awardGun is 0, so
			// the completion panel offers the store instead of a gun.
			awardGun = 1;
		}
		
		if (levelNumber == 2) 
		{
			timeGiven = 60;
			pointsNeeded = 70;
			pointsScoredTotal = 0;
			awardGun = 2;
		}
		
		if (levelNumber == 3) 
		{
			timeGiven = 120;
			pointsNeeded = 150;
			pointsScoredTotal = 0;
			awardGun = 3;
		}
		
		if (levelNumber == 4) 
		{
			timeGiven = 260;
			pointsNeeded = 300;
			pointsScoredTotal = 0;
			awardGun = 4;
		}
		
		if (levelNumber == 5) 
		{
			timeGiven = 280;
			pointsNeeded = 320;
			pointsScoredTotal = 0;
			awardGun = 5;
		}
		
		if (levelNumber == 6) 
		{
			timeGiven = 280;
			pointsNeeded = 150;
			pointsScoredTotal = 0;
			awardGun = 0;
		}
		
		if (levelNumber == 7) 
		{
			timeGiven = 250;
			pointsNeeded = 360;
			pointsScoredTotal = 0;
			awardGun = 0;
		}
		
		if (levelNumber == 8) 
		{
			timeGiven = 370;
			pointsNeeded = 360;
			pointsScoredTotal = 0;
			awardGun = 0;
		}
		
		if (levelNumber == 9) 
		{
			timeGiven = 430;
			pointsNeeded = 300;
			pointsScoredTotal = 0;
			awardGun = 0;
		}
		
		if (levelNumber == 10) 
		{
			timeGiven = 390;
			pointsNeeded = 380;
			pointsScoredTotal = 0;
			awardGun = 0;
		}
		
		if (levelNumber == 11) 
		{
			timeGiven = 390;
			pointsNeeded = 380;
			pointsScoredTotal = 0;
			awardGun = 0;
		}
		
		if (levelNumber == 12) 
		{
			timeGiven = 290;
			pointsNeeded = 100;
			pointsScoredTotal = 0;
			awardGun = 0;
		}

		// Everything up to here runs at once inside StartCoroutine, so the loading overlay and the
		// new awardGun apply immediately. Callers such as Repeat rely on this.
		isLoading = true;
		
		
		yield return new WaitForSeconds(0.5f);
		
		// Loads the scene named "Level_" plus the number, for example "Level_3".
		Application.LoadLevel("Level_" + levelNumber);

		// The timer is reset only after this two-second wait, so loading time is not taken from
		// the player's clock.
		yield return new WaitForSeconds (2);
		isLoading = false;
		
		timeLeft = timeGiven;
		completeOn = false;
		levelPassed = false;
		// Clearing isStoped turns on level input and the HUD in Update and OnGUI.
		isStoped = false;
		
		StartCoroutine(countdownTimer());
		// GunOn raises the sight and clears isBusy, which allows firing.
		StartCoroutine(GunOn());
	}
	
	public virtual IEnumerator countdownTimer ()
	{
		// Cleared at start so that stopping flags left by a previous level do not end this loop at
		// once.
		timerStopped = false;
		
		while (timeLeft>0 && !timerStopped)
		{
			// While paused, the loop still waits each second but does not count down. With
			// timeGiven 60 the level ends after 60 unpaused ticks unless the score target is
			// reached first.
			if (!isPaused) {
				timeLeft--;
				// The score is checked only on each tick, so reaching pointsNeeded ends the level
				// up to one second later.
				if (timeLeft == 0 || pointsScoredTotal >= pointsNeeded) {
					timerStopped = true;
					StartCoroutine(LevelComplete());
				}
			}
			yield return new WaitForSeconds (1);
		}
		
		
	}
	
	public virtual IEnumerator LevelComplete () {
		
		// A level passes on score alone, whether it ended by running out of time or by reaching
		// the target.
		if (pointsScoredTotal >= pointsNeeded) {
			levelPassed = true;
			unlockLevel();
		}
		else {
			levelPassed = false;
		}
		
		// Turns off level input right away. The result panel waits for the one-second delay below.
		isStoped = true;
		
		StartCoroutine(GunOff());
		
		yield return new WaitForSeconds (1);

		completeOn = true;
		
		
	}
	
	/// <summary>
	/// Closes the bag if it is open. Unlike ResumeGame, it leaves Time.timeScale unchanged.
	/// </summary>
	public virtual void PauseGame () {
		
		ingameOptionsMenuOn = false;
		isPaused = true;
		
		if (bagOn) bagOn = false;
	}
	
	public virtual void ResumeGame () {
		isPaused = false;
		Time.timeScale=1.0F;
	}
	
	
	public virtual void InitializeGunAttributes ()
	{
		
		
		// Table of per-gun stats keyed by gunType 1 to 15. Any other value matches no branch and
		// keeps the previous gun's values. Each branch refills magazineAmmo, so GunOff, GunOn and
		// reloads all refill the magazine. scopeSmall and scopeFOV are set only by some branches,
		// and others keep the earlier values.
		if (gunType == 1)	
		{
			// sightType picks the gunSight texture. Gun 1 uses index 0.
			sightType = gunType - 1; 
			magazineCapacity = 1;
			magazineAmmo = magazineCapacity;
			shakeAmplitude = 0.02f; 
			shotDelay = 0.1f;
			reloadTime = 1.3f;
			isScoped = false;
		}
		
		if (gunType == 2)	
		{
			magazineCapacity = 10;
			magazineAmmo = magazineCapacity;
			sightType = gunType - 1; 
			shakeAmplitude = 0.02f; 
			shotDelay = 0.3f;
			isScoped = false;
			scopeSmall = false;
			scopeFOV = 4;
			reloadTime = 1.6f;
		}
		
		if (gunType == 3)	
		{
			magazineCapacity = 1;
			magazineAmmo = magazineCapacity;
			sightType = gunType - 1; 
			shakeAmplitude = 0.02f; 
			shotDelay = 0.1f;	
			isScoped = true;
			scopeSmall = false;
			scopeFOV = 4;
			reloadTime = 1.3f;
		}
		
		if (gunType == 4)	
		{
			magazineCapacity = 30;
			magazineAmmo = magazineCapacity;
			sightType = gunType - 1; 
			shakeAmplitude = 0.01f; 
			shotDelay = 0.08f;		
			isScoped = false;
			reloadTime = 2.2f;
		}
		
		if (gunType == 5)	
		{
			magazineCapacity = 30;
			magazineAmmo = magazineCapacity;
			sightType = gunType - 1; 
			shakeAmplitude = 0.005f; 
			shotDelay = 0.08f;			
			isScoped = false;
			reloadTime = 2.2f;
		}
		
		if (gunType == 6)	
		{
			magazineCapacity = 30;
			magazineAmmo = magazineCapacity;
			sightType = gunType - 1; 
			shakeAmplitude = 0.005f; 
			shotDelay = 0.08f;			
			isScoped = false;
			reloadTime = 2.2f;
		}
	
		if (gunType == 7)	
		{
			magazineCapacity = 10;
			magazineAmmo = magazineCapacity;
			sightType = gunType - 1; 
			shakeAmplitude = 0.01f; 
			shotDelay = 0.3f;			
			isScoped = true;
			scopeSmall = false;
			scopeFOV = 3.2f;
			reloadTime = 2.5f;
		}
		
		if (gunType == 8)	
		{
			magazineCapacity = 20;
			magazineAmmo = magazineCapacity;
			sightType = gunType - 1; 
			shakeAmplitude = 0.01f; 
			shotDelay = 0.3f;			
	 		isScoped = true;
			scopeSmall = false;
			scopeFOV = 2.2f;
			reloadTime = 2.5f;
		}
		
		if (gunType == 9)	
		{
			magazineCapacity = 10;
			magazineAmmo = magazineCapacity;
			sightType = gunType - 1; 
			shakeAmplitude = 0.003f; 
			shotDelay = 0.08f;			
			isScoped = true;
			scopeSmall = false;
			scopeFOV = 3.2f;
			reloadTime = 2.5f;
		}
		
		if (gunType == 10)	
		{
			magazineCapacity = 30;
			magazineAmmo = magazineCapacity;
			sightType = gunType - 1; 
			shakeAmplitude = 0.005f; 
			shotDelay = 0.08f;			
			isScoped = false;
			reloadTime = 2.2f;
		}
		
		if (gunType == 11)	
		{
			magazineCapacity = 30;
			magazineAmmo = magazineCapacity;
			sightType = gunType - 1; 
			shakeAmplitude = 0.005f; 
			shotDelay = 0.08f;			
			isScoped = true;
			scopeSmall = false;
			scopeFOV = 3.2f;
			reloadTime = 2.2f;
		}
		
		if (gunType == 12)	
		{
			magazineCapacity = 30;
			magazineAmmo = magazineCapacity;
			sightType = gunType - 1; 
			shakeAmplitude = 0.004f; 
			shotDelay = 0.08f;
			isScoped = true;
			scopeSmall = true;
			scopeFOV = 7;
			reloadTime = 2.5f;
		}
		
		if (gunType == 13)	
		{
			magazineCapacity = 1;
			magazineAmmo = magazineCapacity;
			sightType = gunType - 1; 
			shakeAmplitude = 0.01f; 
			shotDelay = 0.08f;
			isScoped = true;
			scopeSmall = false;
			scopeFOV = 2.2f;
			reloadTime = 1.2f;
		}
		
		if (gunType == 14)	
		{
			magazineCapacity = 20;
			magazineAmmo = magazineCapacity;
			sightType = gunType - 1; 
			shakeAmplitude = 0.009f; 
			shotDelay = 0.3f;
			isScoped = true;
			scopeSmall = false;
			scopeFOV = 2.2f;
			reloadTime = 3;
		}
		
		if (gunType == 15)	
		{
			magazineCapacity = 10;
			magazineAmmo = magazineCapacity;
			sightType = gunType - 1; 
			shakeAmplitude = 0.015f; 
			shotDelay = 0.3f;
			isScoped = true;
			scopeSmall = false;
			scopeFOV = 2.2f;
			reloadTime = 4.2f;
		}
		
	

		
		// The layout is recomputed on every call, after any gunShake growth and from the current
		// screen size, so the sight goes back to a Screen.height square.
		scopeSpriteResX = Screen.height; // square
		scopeSpriteResY = Screen.height;
		
		// Centres the sight horizontally using integer division. On a 1920x1080 screen this gives
		// 960 - 540 = 420.
		textureX = Screen.width/2 - scopeSpriteResX/2;
		
		reservePixelsForShake = 0.022f*scopeSpriteResY;
		
		// On a 1080-high screen reservePixelsForShake is 23.76. textureYscopeOn is then 23.76,
		// with the sight just below the top edge, and textureYscopeOff is 1056.24, so only the top
		// 23.76 pixels of the lowered sight show at the bottom.
		textureYscopeOn = Screen.height - scopeSpriteResY + reservePixelsForShake;
		textureYscopeOff = scopeSpriteResY - 0.022f*scopeSpriteResY;
		
		
	}
	
	public virtual IEnumerator GunOff() //hide gun
	{
		StartCoroutine(childScopeScript.ScopeOff());
		isBusy = true; // block gun
		while (textureY < textureYscopeOff)
 		{
		  // Moves 50 pixels per frame. On a 1080-high screen the drop takes about 21 frames.
		  textureY += 50;
          // Clamping to textureYscopeOff makes the loop condition fail exactly at the target
          // instead of overshooting.
          if (!(textureY <= textureYscopeOff)) textureY = textureYscopeOff;
		  yield return null;
         }
		
		isOn = false; // confuse sprite's texture
		// Runs with the sight lowered and isBusy still true, so a refill or gun change here cannot
		// be fired until GunOn or GunReload releases the gun.
		InitializeGunAttributes(); //also hide bullet stick
		
	}
	
	public virtual IEnumerator GunOn() //show gun
	{
		// Stats are applied before the sight rises, so sightType already matches the current gun
		// while it moves.
		InitializeGunAttributes();
		StartCoroutine(childScopeScript.ScopeOn());
		while (textureY > textureYscopeOn)
 		{
		  // Rises at 70 pixels per frame, faster than the 50-pixel drop, and is clamped at
		  // textureYscopeOn.
		  textureY -= 70;
          if (!(textureY >= textureYscopeOn)) textureY = textureYscopeOn;
		  yield return null;
         }
		
		isBusy = false; // release gun 
		isOn = true; // refresh sprite's texture
	}
	
	
	public virtual IEnumerator GunReload()
	{
		// soundReloadSlots is indexed by gunType - 1 and needs one clip per gun.
		AudioSource.PlayClipAtPoint (soundReloadSlots[gunType-1], transform.position);

		StartCoroutine(childScopeScript.ScopeOff());
		isBusy = true; // block gun
		// Same drop as in GunOff. isBusy set above blocks firing and further reload taps until the
		// end.
		while (textureY < textureYscopeOff)
 		{
		  textureY += 50;
          if (!(textureY <= textureYscopeOff)) textureY = textureYscopeOff;
		  yield return null;
         }
		
		isOn = false; // confuse sprite's texture
		
		// The sight stays lowered for the current gun's reloadTime, in scaled seconds.
		yield return new WaitForSeconds (reloadTime);
		
		if (!isStoped) //if level finished, reload reset timer with breaks
		{
			// Picking a gun in the bag sets gunType and then starts this coroutine, so the new
			// gun's stats and sight texture take effect here.
			InitializeGunAttributes();
			
			StartCoroutine(childScopeScript.ScopeOn());
			while (textureY > textureYscopeOn)
 			{
		  	  textureY -= 70;
          	  if (!(textureY >= textureYscopeOn)) textureY = textureYscopeOn;
		  	  yield return null;
         	 }
			
			// isBusy and isOn are restored only on this path. If the level stopped during the
			// wait, the gun stays lowered and blocked.
			magazineAmmo = magazineCapacity; 
			isBusy = false; // release gun 
			isOn = true; // refresh sprite's texture
		}
		
		
	}
	
	public virtual IEnumerator nextRound () // active each time after shot
	{
		// The round is spent at once. The shotDelay wait then sets the fire rate: at 0.08 s a held
		// trigger gives about 12.5 shots per second, emptying 30 rounds in about 2.4 s.
		magazineAmmo--;
		
		yield return new WaitForSeconds (shotDelay);
		
		isBusy = false;
	}
	
	public virtual IEnumerator gunShake ()
	{
		// One frame of kick: pitch drops by shakeAmplitude*90 and the sight grows by 15 pixels.
		for(var i = 0 ; i<1 ; i++)
 		{
		  angleVert -= shakeAmplitude * 90;
		  scopeSpriteResX += 15;
		  scopeSpriteResY += 15;
		  yield return null;
         }
		
		// Three recovery frames each add shakeAmplitude*20 to pitch and shrink the sight by 5. The
		// size returns exactly, but pitch recovers only 60 of the 90 units. With amplitude 0.02
		// that is -1.8 then +1.2, a net -0.6 degrees per shot.
		for(var j = 0 ; j<3 ; j++)
 		{
		  angleVert += shakeAmplitude * 20;
		  scopeSpriteResX -= 5;
		  scopeSpriteResY -= 5;
		  yield return null;
         }
	}
	
	public virtual IEnumerator HighlightGreen ()
	{
		// The flag stays up for 0.3 s of scaled time, during which OnGUI draws the green tint.
		targetWasShot = true;
		yield return new WaitForSeconds (0.3f);
		targetWasShot = false;
	}
	
	public virtual IEnumerator HighlightRed ()
	{
		hostageWasShot = true;
		yield return new WaitForSeconds (0.3f);
		hostageWasShot = false;
	}
	
	public virtual IEnumerator shotBullet () {
		
		// With an empty magazine nothing happens. The player has to reload through the reload
		// zone.
		if (magazineAmmo > 0)
		 {
			// Clearing the trigger and setting isBusy before any wait stops LateUpdate from
			// starting a second shot this frame.
			triggerOn = false;
			isBusy = true;
			
			AudioSource.PlayClipAtPoint (soundFireSlots[gunType-1], transform.position);
		
			StartCoroutine(childFlashScript.ShotFlash());
			StartCoroutine(gunShake());
			// nextRound runs alongside the flight wait below. It spends the round and frees the
			// gun after shotDelay, whatever the flight time.
			StartCoroutine(nextRound());
			
			// Captures the pose now, because the second raycast happens after the flight delay.
			gunPrevPos = transform.position;
			gunPrevRot = transform.forward;
			
			ray0 = new Ray(transform.position, transform.forward);
			// Uses the hit object's transform z, not the hit point, as the range, within a
			// 500-unit cast. An object at z 350 gives a 0.5 s delay. A miss keeps the previous
			// shot's delay.
			if (Physics.Raycast (ray0, out hit0, 500)) bulletFlyTime = hit0.transform.position.z/700;
			
			yield return new WaitForSeconds (bulletFlyTime);
			
			// The second cast can hit something else if targets moved during the delay. Scoring
			// uses only this cast.
			ray = new Ray(gunPrevPos, gunPrevRot);
		if (Physics.Raycast (ray, out hit, 500)) {
			// Spawns explosion1 0.2 units above the impact point with no rotation.
			if (hit.transform.tag=="Ground") Instantiate (explosion1, hit.point+ new Vector3(0, 0.2f, 0), Quaternion.Euler(new Vector3(0,0,0)));
			
			
			if (hit.transform.tag=="Target0" || hit.transform.tag=="Target1" || hit.transform.tag=="Target2" || hit.transform.tag=="Target3")	
			{
				AudioSource.PlayClipAtPoint (soundHitMetal, transform.position);
				
				// Target0 is the tag for targets that have already scored. They give the metal
				// sound but no points.
				if (hit.transform.tag=="Target0") {}
				if (hit.transform.tag=="Target1") {
					StartCoroutine(HighlightGreen());
					Color targetColor = hit.transform.GetComponent<Renderer>().material.color;
					// Sets the material alpha to 1 for the scored target.
					targetColor.a = 1;
					hit.transform.GetComponent<Renderer>().material.color = targetColor;
					// Retagging to Target0 means the same target cannot score twice.
					hit.transform.tag = "Target0";
					// Target1 is worth 10 points and Target2 below is worth 20.
					pointsScored = 10;
					pointsScoredTotal += pointsScored;
					((classTarget) hit.transform.parent.gameObject.GetComponent(typeof(classTarget))).targetShot();
				}
				
				if (hit.transform.tag=="Target2") {
					StartCoroutine(HighlightGreen());
					Color targetColor = hit.transform.GetComponent<Renderer>().material.color;
					targetColor.a = 1;
					hit.transform.GetComponent<Renderer>().material.color = targetColor;
					hit.transform.tag = "Target0";
					pointsScored = 20;
					pointsScoredTotal += pointsScored;
					((classTarget) hit.transform.parent.gameObject.GetComponent(typeof(classTarget))).targetShot();
				}
				
				
				
				if (hit.transform.tag=="Target3") {
					StartCoroutine(HighlightRed());
					// Target3 costs 20 points and shows the red tint.
					pointsScored = -20;
					pointsScoredTotal += pointsScored;
				}
				
				// Nothing waits on this coroutine, so this pause does not hold up the next shot,
				// which nextRound controls.
				yield return new WaitForSeconds (0.3f);
			}
				
			
			}
		}
	}

	public virtual void Update () // control and graphic updating
	{
		
		if (mainMenuOn)
		{
			// Reads the purchase helper's position as a signal on every main-menu frame.
			if (IAPHelper.transform.localPosition.y < 0) //if finished
			{
				UnlockGuns();
			}
		}
		
		

 			     
		
		// Mobile builds track individual touches by fingerId. Other platforms stand in the Fire1
		// button and mouse position for a single touch.
		if (Application.platform == RuntimePlatform.Android ||
		Application.platform == RuntimePlatform.IPhonePlayer)
			    {
			        foreach (Touch touch in Input.touches)
				        {
							
							// Releasing the owning finger frees the joystick and starts the decay
							// back to centre.
							if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
				            	if (_joystickIndex == touch.fingerId)
				            	{
				                	_joystickIndex = -1;
				                	_enaReset = true;
				            	}

				            // This check runs after the release check, so a finger lifted this
				            // frame does not move the knob again.
				            if (_joystickIndex == touch.fingerId)
					            OnTouchDown(touch.position);

				            // Compares squared distances to avoid a square root. With zoneRadius
				            // 82 and touchSizeCoef 0, a touch that begins within 82 pixels of the
				            // centre takes ownership.
				            if (touch.phase == TouchPhase.Began)
				            	if ((touch.position - _joystickCenter).sqrMagnitude < Mathf.Pow(zoneRadius + touchSizeCoef / 2, 2))
				                	_joystickIndex = touch.fingerId;
				        }

			        // On mobile the axis is computed before the decay step. The desktop branch
			        // below does the reverse.
			        UpdateJoystick();

			        if (_enaReset)
			            ResetJoystick();
			    }
			    else
			    {
			        if (Input.GetButtonUp("Fire1"))
			        {
			            _joystickIndex = -1;
			            _enaReset = true;
			        }

			        // The value 1 marks the mouse as holding the joystick. Input.mousePosition
			        // also has its origin at the bottom-left, matching _joystickCenter.
			        if (_joystickIndex == 1)
			            OnTouchDown(Input.mousePosition);

			        if (Input.GetButtonDown("Fire1"))
			            if ((Input.mousePosition - (Vector3)_joystickCenter).sqrMagnitude < Mathf.Pow(zoneRadius + touchSizeCoef / 2, 2))
			                _joystickIndex = 1;

			        if (_enaReset)
			            ResetJoystick();

			        UpdateJoystick();
			    }
	
		
		
		// Each round is worth 3.333 percent, so 30 rounds is about 100 percent. With 12 rounds
		// left, roundsPercent is about 40 and roundsClipFactor is about 108 of 180 design units
		// hidden.
		roundsPercent = magazineAmmo * 3.333f;
		// Smaller magazines fill only part of the strip. A full 10-round gun leaves 60 units
		// visible, a 20-round gun 120 and a 1-round gun 6, close to the heights of their
		// background textures (66, 126 and 12).
		roundsClipFactor = ((100-roundsPercent)/100)*roundsTexSizeY;
		roundsPosY = Screen.height - 296;
		

		// Gun angles
		
		if (!isStoped && !storeOn) //when level screen and store is not active
		{
			// Touch y runs upward, so this square of 129 scaled pixels is the top-right corner,
			// where OnGUI draws the pause button. Each new tap toggles pause.
			foreach (Touch touch in Input.touches)   // pause
			{
				if ((touch.position.x > Screen.width - 129/uiScaleFactor) 
				&& (touch.position.x < Screen.width)
				&& (touch.position.y > Screen.height - 129/uiScaleFactor) 
				&& (touch.position.y < Screen.height)
				&& touch.phase == TouchPhase.Began)
					
					if (!isPaused) 
						{
							AudioSource.PlayClipAtPoint (triggerEmpty, transform.position);
							PauseGame();
						}
					
					else 
						{
							AudioSource.PlayClipAtPoint (triggerEmpty, transform.position);
							ResumeGame();
						}
				
			}
			
			
			if (!isPaused) { //gyro angle control
				if (joystickOn == 0 && !isPaused && !isStoped) 
					{
						// The tilt is added every frame, so holding a tilt keeps turning the gun
						// at a rate set by sensetivity and the frame rate.
						angleHor += Input.acceleration.x * sensetivity;
						// With sensetivity 1 and acceleration.y of -0.3, pitch decreases by 0.3
						// per frame (-0.3 + 0.6).
						angleVert -= 
						(Input.acceleration.y + deviceAngle)*sensetivity;
						
						angleHor = Mathf.Clamp(angleHor, -18, 18);
						angleVert = Mathf.Clamp(angleVert, -10, 18);
						
						// Yaw is written first and pitch second, each starting from the current
						// Euler angles, so the z roll is kept.
						Vector3 gunAngles = transform.rotation.eulerAngles;
						gunAngles.y = angleHor;
						transform.rotation = Quaternion.Euler(gunAngles);
						gunAngles = transform.rotation.eulerAngles;
						gunAngles.x = angleVert;
						transform.rotation = Quaternion.Euler(gunAngles);
					}
			
				// joystick angle control
					
				if (!isScoped) joySensitivity = 0.004f*sensetivity;
				if (isScoped) joySensitivity = 0.002f*sensetivity;
					
				if (joystickOn == 1 && !isPaused && !isStoped) 
					{ 
						// Uses the raw pixel offset, so the dead zone and speed values from
						// UpdateJoystick do not affect aiming.
						angleHor += joyTouch[0] * joySensitivity;
						angleVert -= joyTouch[1] * joySensitivity;
						
						angleHor = Mathf.Clamp(angleHor, -18, 18);
						angleVert = Mathf.Clamp(angleVert, -10, 18);
						
						Vector3 gunAngles = transform.rotation.eulerAngles;
						gunAngles.y = angleHor;
						transform.rotation = Quaternion.Euler(gunAngles);
						gunAngles = transform.rotation.eulerAngles;
						gunAngles.x = angleVert;
						transform.rotation = Quaternion.Euler(gunAngles);
					}
			
			// fire
			
			
				
				if (!bagOn) { // fire control
			
					
					
					// Touch y is measured from the bottom, so the fire zone is the bottom-right
					// square of 169 scaled pixels where OnGUI draws the fire button. A Moved touch
					// leaves triggerOn as it was.
					foreach (Touch touch in Input.touches)   // fire, only 3.5inch and 4inch, wide screen
					
					
			
							
					 			
							if (magazineAmmo > 0) {
								
								if ((touch.position.x > Screen.width - 169/uiScaleFactor) 
								&& (touch.position.y > 0)
								&& (touch.position.y < 169/uiScaleFactor))
									
								{
									if (touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Stationary) triggerOn = true;
									if (touch.phase == TouchPhase.Ended) triggerOn = false;
								}
							}
							
							else {
									
									
								// With an empty magazine a tap in the bottom-right 129-pixel
								// square plays the click sound. This zone is not scaled by
								// uiScaleFactor.
								if ((touch.position.x > Screen.width - 129) 
								&& (touch.position.y > 0)
								&& (touch.position.y < 129)
								&& touch.phase == TouchPhase.Began)
									
								AudioSource.PlayClipAtPoint (click, transform.position);
							}
					
					
						 // reload
					
					foreach (Touch touch in Input.touches)   
					
						if ((touch.position.x > Screen.width - 129/uiScaleFactor) 
							&& (touch.position.y > 169/uiScaleFactor)
							&& (touch.position.y < 298/uiScaleFactor)
							&& (touch.phase == TouchPhase.Began)
							&& !isBusy)
				
							StartCoroutine(GunReload());
				}
				
				// bag
				
				foreach (Touch touch in Input.touches)   
				
					
					
					
					
					if ((touch.position.x > 5) 
							&& (touch.position.x < 129/uiScaleFactor)
							&& (touch.position.y > Screen.height - 129/uiScaleFactor)
							&& (touch.position.y < Screen.height)
							&& touch.phase == TouchPhase.Began)
					{
						AudioSource.PlayClipAtPoint (triggerEmpty, transform.position);
						
						if (!bagOn)
						bagOn = true; 
						else
						bagOn = false;
					}
						
						
						
							
	
			}
		}
		
			
	}
	
	public virtual void LateUpdate () 
	
	
	{
		// Runs after Update, so a trigger set this frame fires in the same frame.
		if (triggerOn && !isBusy) StartCoroutine(shotBullet());
	}
	
	
	
	void UpdateJoystick()
	    {
			// The dead zone is tested on the whole vector first, then each axis is rescaled on its
			// own. With zoneRadius 82, touchSizeCoef 0, deadZone 20 and joyTouch (50, 10): x
			// becomes (50-20)/62, about 0.48, and y becomes 10/82, about 0.12.
			if (joyTouch.sqrMagnitude > deadZone*deadZone)
				{
					joystickAxis = Vector2.zero;
				
				
			        if (Mathf.Abs(joyTouch.x) > deadZone)
						joystickAxis = new Vector2((joyTouch.x - deadZone*Mathf.Sign(joyTouch.x)) / (zoneRadius - touchSizeCoef - deadZone), joystickAxis.y);
					else
						joystickAxis = new Vector2(joyTouch.x / (zoneRadius - touchSizeCoef), joystickAxis.y);
					
					if (Mathf.Abs(joyTouch.y) > deadZone)
						joystickAxis = new Vector2(joystickAxis.x,(joyTouch.y - deadZone*Mathf.Sign(joyTouch.y)) / (zoneRadius - touchSizeCoef - deadZone));
					else
						joystickAxis = new Vector2(joystickAxis.x,joyTouch.y / (zoneRadius - touchSizeCoef));
				}
			else joystickAxis = new Vector2(0, 0);

		// Applies speed separately to each axis.
		joystickValue = new Vector2(speed.x * joystickAxis.x, speed.y * joystickAxis.y);
	    }
		
		public virtual void OnTouchDown(Vector2 position)
	    {
	        // Converts the absolute position into an offset from the joystick centre in pixels.
	        joyTouch = new Vector2(position.x, position.y) - _joystickCenter;
		
	        // Past the travel radius, the offset is scaled back onto the circle. With radius 82
	        // and a touch at (60, 80), 100 pixels out, the knob goes to (49.2, 65.6).
	        if ((joyTouch / (zoneRadius - touchSizeCoef)).sqrMagnitude > 1)
	        {
	            joyTouch.Normalize();
	            joyTouch *= (zoneRadius - touchSizeCoef);
	        }
	    }

	    void ResetJoystick()
	    {	
	        // Each frame multiplies the offset by 1 - smoothing*deltaTime. At 40 fps with
	        // smoothing 20 that factor is 0.5, halving the offset every frame.
	        if (joyTouch.sqrMagnitude > 0.1f)
	            joyTouch = new Vector2(joyTouch.x - joyTouch.x * _smoothing.x * Time.deltaTime, joyTouch.y - joyTouch.y * _smoothing.y * Time.deltaTime);
	        else
	        {
	            // Below a squared length of 0.1 the knob snaps to zero and the decay stops.
	            joyTouch = Vector2.zero;
	            _enaReset = false;
	        }
	    }
	
	public virtual void OnGUI () 
	{
		
	// In-level drawing: the sight, the vignette, the pause menus, the HUD, the score, ammo, bag
	// and result panels.
	if (!mainMenuOn)
		{
			
			if (!storeOn)
			{
			
			// textureY is animated by the gun coroutines. The size grows and shrinks with
			// gunShake.
			GUI.DrawTexture (new Rect(textureX,textureY,scopeSpriteResX,scopeSpriteResY),gunSight[sightType]);
			
			// The vignette is drawn after the sight, so it covers the whole screen on top of it.
			GUI.DrawTexture (new Rect(0,0,Screen.width,Screen.height),veniette);
			
			
			}
			
			
			// button pause
			
			if (!isStoped)
			{
				
				if (!storeOn)
				{
					// GUI y runs downward, so this is the top-right corner that Update's pause
					// zone tests. Update does the toggling; OnGUI only draws the button.
					if (!isPaused) GUI.DrawTexture (new Rect(Screen.width - 129/uiScaleFactor, 5/uiScaleFactor, 124/uiScaleFactor, 124/uiScaleFactor), texButtonsPause);
					
					else GUI.DrawTexture (new Rect(Screen.width - 129/uiScaleFactor, 5/uiScaleFactor, 124/uiScaleFactor, 124/uiScaleFactor), texButtonsUnpause);	
			
					
					if (isPaused && !ingameOptionsMenuOn) 
					{
						
					GUI.DrawTexture (new Rect(Screen.width/2 - 239/uiScaleFactor, Screen.height/2 - 215/uiScaleFactor, 478/uiScaleFactor, 411/uiScaleFactor), menuBG);	
					
					GUI.DrawTexture (new Rect(Screen.width/2 + 95/uiScaleFactor, Screen.height/2 + 70/uiScaleFactor, 118/uiScaleFactor, 93/uiScaleFactor), texButtonsRepeat);	
					
					GUI.DrawTexture (new Rect(Screen.width/2 - 214/uiScaleFactor, Screen.height/2 - 100/uiScaleFactor, 429/uiScaleFactor, 152/uiScaleFactor), btnGoToStore);	
		
					// Each GUI.Button has an empty label and sits over the texture drawn just
					// before it. The texture is what shows, and the button catches the click.
					if(GUI.Button (new Rect(Screen.width/2 - 214/uiScaleFactor, Screen.height/2 - 100/uiScaleFactor, 429/uiScaleFactor, 152/uiScaleFactor),"", mySkin))
		          			{
						AudioSource.PlayClipAtPoint (click, transform.position);
						StopCoroutine("countdownTimer");
			 			// Both the level flag and the timer loop flag are set before switching to
			 			// the store, which ends the level without a result.
			 			isStoped=true; //stop external timer
						timerStopped = true; //stop internal timer
						StartCoroutine(InitializeStore());
		         				}
					
					
					
					GUI.DrawTexture (new Rect(Screen.width/2 - 210/uiScaleFactor, Screen.height/2 + 70/uiScaleFactor, 118/uiScaleFactor, 93/uiScaleFactor), texButtonsMain);	
					
					if(GUI.Button (new Rect(Screen.width/2 - 210/uiScaleFactor, Screen.height/2 + 70/uiScaleFactor, 118/uiScaleFactor, 93/uiScaleFactor),"", mySkin))
		          			{
						AudioSource.PlayClipAtPoint (click, transform.position);
						StopCoroutine("countdownTimer");
			 			isStoped=true; //stop external timer
						timerStopped = true; //stop internal timer
						StartCoroutine(InitializeMainMenu());
						// unlockAward runs only if levelPassed is still set from an earlier
						// finished level.
						if (levelPassed) unlockAward();
		         				}
					
					
					
					
					GUI.DrawTexture (new Rect(Screen.width/2 - 57/uiScaleFactor, Screen.height/2 + 70/uiScaleFactor, 118/uiScaleFactor, 93/uiScaleFactor), texButtonsOptionsSmall);	
					
					if(GUI.Button (new Rect(Screen.width/2 - 57/uiScaleFactor, Screen.height/2 + 70/uiScaleFactor, 118/uiScaleFactor, 93/uiScaleFactor),"", mySkin))
		          			{
						ingameOptionsMenuOn = true;
						AudioSource.PlayClipAtPoint (click, transform.position);
		         				}
					
					
					
					GUI.DrawTexture (new Rect(Screen.width/2 - 120/uiScaleFactor, Screen.height/2 - 155/uiScaleFactor, 240/uiScaleFactor, 24/uiScaleFactor), textGamePaused);	
					
					// This invisible button covers the texButtonsRepeat texture drawn earlier and
					// reloads the current levelNumber.
					if(GUI.Button (new Rect(Screen.width/2 + 95/uiScaleFactor, Screen.height/2 + 70/uiScaleFactor, 118/uiScaleFactor, 93/uiScaleFactor),"", mySkin))
		          			{
						AudioSource.PlayClipAtPoint (click, transform.position);
						StopCoroutine("countdownTimer");
			 			isStoped=true; //stop external timer
						timerStopped = true; //stop internal timer
						StartCoroutine(InitializeLevelParameters());
		         				}
					}	
				
				if (isPaused && ingameOptionsMenuOn) //IN GAME OPTION MENU
					{
					GUI.DrawTexture (new Rect(Screen.width/2 - 239/uiScaleFactor, Screen.height/2 - 215/uiScaleFactor, 478/uiScaleFactor, 411/uiScaleFactor), menuBG);	
						
					GUI.DrawTexture (new Rect(Screen.width - 125/uiScaleFactor, Screen.height - 100/uiScaleFactor, 118/uiScaleFactor, 93/uiScaleFactor), btnBack);	
							
					if(GUI.Button (new Rect(Screen.width - 125/uiScaleFactor, Screen.height - 100/uiScaleFactor, 118/uiScaleFactor, 93/uiScaleFactor),"", mySkin))
		          					{
						AudioSource.PlayClipAtPoint (click, transform.position);
						// Saves the control choices, which are stored together with the unlock
						// flags.
						SaveGunsAndLevels();
			            			ingameOptionsMenuOn = false;
		         					}
					
					
					
					GUI.DrawTexture (new Rect(Screen.width/2 - 221/uiScaleFactor, Screen.height/2 - 170/uiScaleFactor, 444/uiScaleFactor, 103/uiScaleFactor), btnSelectJoystick);	
					
					if(GUI.Button (new Rect(Screen.width/2 - 221/uiScaleFactor, Screen.height/2 - 170/uiScaleFactor, 444/uiScaleFactor, 103/uiScaleFactor),"", mySkin))
		          			{
						AudioSource.PlayClipAtPoint (click, transform.position);
			 			joystickOn = 1;
		         				}
					
					
					GUI.DrawTexture (new Rect(Screen.width/2 - 221/uiScaleFactor, Screen.height/2 - 55/uiScaleFactor, 444/uiScaleFactor, 103/uiScaleFactor), btnSelectAccel);	
					
					if(GUI.Button (new Rect(Screen.width/2 - 221/uiScaleFactor, Screen.height/2 - 55/uiScaleFactor, 444/uiScaleFactor, 103/uiScaleFactor),"", mySkin))
		          			{
						AudioSource.PlayClipAtPoint (click, transform.position);
			 			joystickOn = 0;
		          			}
					
					
					GUI.DrawTexture (new Rect(Screen.width/2 - 215/uiScaleFactor, Screen.height/2 + 55/uiScaleFactor, 428/uiScaleFactor, 120/uiScaleFactor), btnSensetivity);	
					
					
					// The three sensitivity buttons share one texture drawn above. Each assigns
					// one of the three literals that Start and the radio marks below expect.
					if(GUI.Button (new Rect(Screen.width/2 - 215/uiScaleFactor, Screen.height/2 + 75/uiScaleFactor, 120/uiScaleFactor, 100/uiScaleFactor),"", mySkin))
					{
						AudioSource.PlayClipAtPoint (click, transform.position);
						sensetivity = 0.4f;
					}
					
					if(GUI.Button (new Rect(Screen.width/2 - 60/uiScaleFactor, Screen.height/2 + 75/uiScaleFactor, 120/uiScaleFactor, 100/uiScaleFactor),"", mySkin))
					{
						AudioSource.PlayClipAtPoint (click, transform.position);
						sensetivity = 1f;
					}
					
					if(GUI.Button (new Rect(Screen.width/2 + 95/uiScaleFactor, Screen.height/2 + 75/uiScaleFactor, 120/uiScaleFactor, 100/uiScaleFactor),"", mySkin))
					{
						AudioSource.PlayClipAtPoint (click, transform.position);
						sensetivity = 2.4f;
					}
					
					// Marks the selected aim mode with a radio texture next to the matching
					// button.
					if (joystickOn == 1) GUI.DrawTexture (new Rect(Screen.width/2 + 136/uiScaleFactor, Screen.height/2 - 140/uiScaleFactor, 42/uiScaleFactor, 42/uiScaleFactor), btnRadio);
					else GUI.DrawTexture (new Rect(Screen.width/2 + 136/uiScaleFactor, Screen.height/2 - 24/uiScaleFactor, 42/uiScaleFactor, 42/uiScaleFactor), btnRadio);
					
					
					if (sensetivity == 0.4f) GUI.DrawTexture (new Rect(Screen.width/2 - 169/uiScaleFactor, Screen.height/2 + 126/uiScaleFactor, 27/uiScaleFactor, 27/uiScaleFactor), btnRadio);
					if (sensetivity == 1) GUI.DrawTexture (new Rect(Screen.width/2 - 13/uiScaleFactor, Screen.height/2 + 126/uiScaleFactor, 27/uiScaleFactor, 27/uiScaleFactor), btnRadio);
					if (sensetivity == 2.4f) GUI.DrawTexture (new Rect(Screen.width/2 + 143/uiScaleFactor, Screen.height/2 + 126/uiScaleFactor, 27/uiScaleFactor, 27/uiScaleFactor), btnRadio);
					}
				}
			
				
			// joystick and buttons fire, bag, reload, pause
			if (!isPaused)
				{
					if (joystickOn != 0) 
					{
					// _joystickCenter has y pointing up, so Screen.height - y converts it to GUI
					// coordinates.
					GUI.DrawTexture (new Rect (_joystickCenter.x - zoneRadius, Screen.height - _joystickCenter.y - zoneRadius, zoneRadius * 2, zoneRadius * 2),
                 			   areaTexture, ScaleMode.ScaleToFit, true);
	        				// Knob placement: with the centre at (90, 90) on a 480-high screen,
	        				// joyTouch (10, 20) and touchSize 30, the knob rect is at (70, 340)
	        				// and is 60 by 60.
	        				GUI.DrawTexture (new Rect (_joystickCenter.x + (joyTouch.x - touchSize), Screen.height - _joystickCenter.y - (joyTouch.y + touchSize), touchSize * 2, touchSize * 2),
	                			touchTexture, ScaleMode.ScaleToFit, true);
					}
			
					// The fire button is hidden when the magazine is empty, matching the
					// click-only zone in Update.
					if (magazineAmmo > 0) GUI.DrawTexture (new Rect(Screen.width - 169/uiScaleFactor, Screen.height - 169/uiScaleFactor, 164/uiScaleFactor, 164/uiScaleFactor), texButtonsFire);
				
					GUI.DrawTexture (new Rect(Screen.width - 129/uiScaleFactor, Screen.height - 300/uiScaleFactor, 124/uiScaleFactor, 124/uiScaleFactor), texButtonsReload);
			
					GUI.DrawTexture (new Rect(5/uiScaleFactor, 5/uiScaleFactor, 124/uiScaleFactor, 124/uiScaleFactor), texButtonsBag);
				
				}
			}
			
			
		
			
		// score and timer
		if (!storeOn)
		{
		// The timer and score backgrounds are drawn, then any hit tint, then the same backgrounds
		// again, so the tint sits between two passes. These sizes are raw pixels, not scaled.
		GUI.DrawTexture (new Rect((Screen.width/2 - 128) + 158, 5, 97, 37), texTimerBG);
		GUI.DrawTexture (new Rect(Screen.width/2 - 128, 5, 147, 37), texScoreBG);
		
		if (targetWasShot) GUI.DrawTexture (new Rect(Screen.width/2 - 128, 5, 147, 37), BGgreen);
		if (hostageWasShot) GUI.DrawTexture (new Rect(Screen.width/2 - 128, 5, 147, 37), BGred);
		
		GUI.DrawTexture (new Rect((Screen.width/2 - 128) + 158, 5, 97, 37), texTimerBG);
		GUI.DrawTexture (new Rect(Screen.width/2 - 128, 5, 147, 37), texScoreBG);
		
		
		
		// The "f0" format prints the whole number with no decimals.
		GUI.Label(new Rect(Screen.width/2 + 75, 12, 50, 20), timeLeft.ToString ("f0"), skinSmallWhiteText);
		GUI.Label(new Rect(Screen.width/2 - 85, 12, 50, 20), pointsScoredTotal.ToString ("f0"), skinSmallWhiteText);
		GUI.Label(new Rect(Screen.width/2 - 45, 12, 50, 20), "of", skinSmallWhiteText);
		GUI.Label(new Rect(Screen.width/2 - 20, 12, 50, 20), pointsNeeded.ToString ("f0"), skinSmallWhiteText);
		}
		
		
		// magazine ammo indicator
		// steel cilinder
		
		if (!isStoped && !isPaused && isOn)
			{
			
			int plusPosition;
			
			// With the joystick shown, the ammo indicator is raised by 160 scaled pixels to sit
			// above it.
			if (joystickOn!=0) plusPosition = (int) (160/uiScaleFactor); else plusPosition = 0;
		
				
		 	 if (magazineCapacity == 30) GUI.DrawTexture (new Rect(4/uiScaleFactor, Screen.height - 190/uiScaleFactor - plusPosition, 38/uiScaleFactor, 186/uiScaleFactor), texRoundsBG30);
			 if (magazineCapacity == 20) GUI.DrawTexture (new Rect(4/uiScaleFactor, Screen.height - 130/uiScaleFactor - plusPosition, 38/uiScaleFactor, 126/uiScaleFactor), texRoundsBG20);
			 if (magazineCapacity == 10) GUI.DrawTexture (new Rect(4/uiScaleFactor, Screen.height - 70/uiScaleFactor - plusPosition, 38/uiScaleFactor, 66/uiScaleFactor), texRoundsBG10);
			 if (magazineCapacity == 1) GUI.DrawTexture (new Rect(4/uiScaleFactor, Screen.height - 16/uiScaleFactor - plusPosition, 38/uiScaleFactor, 12/uiScaleFactor), texRoundsBG1);
			
	  	
		 
		 
		 // The group's top is moved down by the clipped amount.
		 Rect clipRounds = new Rect(7/uiScaleFactor, Screen.height - 187/uiScaleFactor + roundsClipFactor/uiScaleFactor - plusPosition, roundsTexSizeX/uiScaleFactor, roundsTexSizeY/uiScaleFactor);
		 
		 
		 GUI.BeginGroup(clipRounds);
		 
		 // Drawing the texture at -roundsClipFactor inside the group keeps its top where the full
		 // strip would start, so only the bottom rows show and the strip shrinks from the top as
		 // rounds are spent.
		 if(isOn) GUI.DrawTexture (new Rect(0 , -roundsClipFactor/uiScaleFactor, roundsTexSizeX/uiScaleFactor, roundsTexSizeY/uiScaleFactor), texRounds);
		
		 GUI.EndGroup ();
		 
		 }
		
		
		if (!isStoped && bagOn) //change gun menu
		{
			GUI.DrawTexture (new Rect(Screen.width/2 - 239/uiScaleFactor, Screen.height/2 - 215/uiScaleFactor, 478/uiScaleFactor, 411/uiScaleFactor), menuBG);	
			
            
			
			
			
			// Page 2 shows gun indices 3, 4 and 5. An unlocked slot's button selects the gun, and
			// a locked slot shows the locked texture.
			if(gunUnlocked[pageNumber*3 - 3] == 1)
			{
			GUI.DrawTexture (new Rect(Screen.width/2 - 221/uiScaleFactor, Screen.height/2 - 175/uiScaleFactor, 443/uiScaleFactor, 108/uiScaleFactor), btnGun[pageNumber*3 - 3]);
				
			if(GUI.Button (new Rect(Screen.width/2 - 221/uiScaleFactor, Screen.height/2 - 175/uiScaleFactor, 443/uiScaleFactor, 108/uiScaleFactor),"", mySkin))
		          			{
						AudioSource.PlayClipAtPoint (click, transform.position);
						// The new gunType takes effect when GunReload calls
						// InitializeGunAttributes after the reload delay.
						gunType = gunSlots[pageNumber*3 - 3];
			 			bagOn = false;
						StartCoroutine(GunReload());
		         			}
			}
			
			else 			
			{
			GUI.DrawTexture (new Rect(Screen.width/2 - 221/uiScaleFactor, Screen.height/2 - 175/uiScaleFactor, 443/uiScaleFactor, 108/uiScaleFactor), btnGunLocked[pageNumber*3 - 3]);
				
			if(GUI.Button (new Rect(Screen.width/2 - 221/uiScaleFactor, Screen.height/2 - 175/uiScaleFactor, 443/uiScaleFactor, 108/uiScaleFactor),"", mySkin))
		          			{
						
						
		         			}
			}
			
			
			
			
			if(gunUnlocked[pageNumber*3 - 2] == 1)
			{
			GUI.DrawTexture (new Rect(Screen.width/2 - 221/uiScaleFactor, Screen.height/2 - 60/uiScaleFactor, 443/uiScaleFactor, 108/uiScaleFactor), btnGun[pageNumber*3 - 2]);		
			
			if(GUI.Button (new Rect(Screen.width/2 - 221/uiScaleFactor, Screen.height/2 - 60/uiScaleFactor, 443/uiScaleFactor, 108/uiScaleFactor),"", mySkin))
		          			{
						AudioSource.PlayClipAtPoint (click, transform.position);
						gunType = gunSlots[pageNumber*3 - 2];
			 			bagOn = false;
						StartCoroutine(GunReload());
		         			}
			}
			
			else
			{
				
			GUI.DrawTexture (new Rect(Screen.width/2 - 221/uiScaleFactor, Screen.height/2 - 60/uiScaleFactor, 443/uiScaleFactor, 108/uiScaleFactor), btnGunLocked[pageNumber*3 - 2]);	
				
			if(GUI.Button (new Rect(Screen.width/2 - 221/uiScaleFactor, Screen.height/2 - 60/uiScaleFactor, 443/uiScaleFactor, 108/uiScaleFactor),"", mySkin))
		          			{
					
						
		         			}
			}
			
			
			
			
			if(gunUnlocked[pageNumber*3 - 1] == 1)
			{
			GUI.DrawTexture (new Rect(Screen.width/2 - 221/uiScaleFactor, Screen.height/2 + 55/uiScaleFactor, 443/uiScaleFactor, 108/uiScaleFactor), btnGun[pageNumber*3 - 1]);	
			
			if(GUI.Button (new Rect(Screen.width/2 - 221/uiScaleFactor, Screen.height/2 + 55/uiScaleFactor, 443/uiScaleFactor, 108/uiScaleFactor),"", mySkin))
		          			{
						AudioSource.PlayClipAtPoint (click, transform.position);
						gunType = gunSlots[pageNumber*3 - 1];
			 			bagOn = false;
						StartCoroutine(GunReload());
		         			}
			}
			
			else
			{
			GUI.DrawTexture (new Rect(Screen.width/2 - 221/uiScaleFactor, Screen.height/2 + 55/uiScaleFactor, 443/uiScaleFactor, 108/uiScaleFactor), btnGunLocked[pageNumber*3 - 1]);		
			
			if(GUI.Button (new Rect(Screen.width/2 - 221/uiScaleFactor, Screen.height/2 + 55/uiScaleFactor, 443/uiScaleFactor, 108/uiScaleFactor),"", mySkin))
		          			{
						
					
		         			}
			}
			
			
			
			
			GUI.DrawTexture (new Rect(Screen.width/2 + 260/uiScaleFactor, Screen.height/2 - 65/uiScaleFactor, 49/uiScaleFactor, 109/uiScaleFactor), texButtonsArrowR);	
			
			// GUI.Button is evaluated before the page test, so the click is always consumed, but
			// the page stays between 1 and pageNumberMax.
			if(GUI.Button (new Rect(Screen.width/2 + 250/uiScaleFactor, Screen.height/2 - 65/uiScaleFactor, 100/uiScaleFactor, 109/uiScaleFactor),"", mySkin) && pageNumber < pageNumberMax)
					{
					AudioSource.PlayClipAtPoint (triggerEmpty, transform.position);
					pageNumber++;
					}
					
			GUI.DrawTexture (new Rect(Screen.width/2 - 310/uiScaleFactor, Screen.height/2 - 65/uiScaleFactor, 49/uiScaleFactor, 109/uiScaleFactor), texButtonsArrowL);	
					
			if(GUI.Button (new Rect(Screen.width/2 - 350/uiScaleFactor, Screen.height/2 - 65/uiScaleFactor, 100/uiScaleFactor, 109/uiScaleFactor),"", mySkin) && pageNumber > 1)
					{
					AudioSource.PlayClipAtPoint (triggerEmpty, transform.position);
					pageNumber--;
					}
		
		}
		
		
		// level completed
		
			if (completeOn){
			GUI.DrawTexture (new Rect(Screen.width/2 - 239/uiScaleFactor, Screen.height/2 - 215/uiScaleFactor, 478/uiScaleFactor, 411/uiScaleFactor), menuBG);	
			
			
			if (levelPassed)
			{
			GUI.DrawTexture (new Rect(Screen.width/2 - 85/uiScaleFactor, Screen.height/2 - 165/uiScaleFactor, 160/uiScaleFactor, 32/uiScaleFactor), textGoodJob);	
				
			// The award is shown while that gun is still locked. It stays shown until Next, Repeat
			// or Main calls unlockAward.
			if (gunUnlocked[awardGun] == 0 && awardGun != 0) 
			{
				GUI.DrawTexture (new Rect(Screen.width/2 - 221/uiScaleFactor, Screen.height/2 - 60/uiScaleFactor, 443/uiScaleFactor, 108/uiScaleFactor), btnGun[awardGun]);	
				GUI.DrawTexture (new Rect(Screen.width/2 - 210/uiScaleFactor, Screen.height/2 - 90/uiScaleFactor, 215/uiScaleFactor, 17/uiScaleFactor), textYou);
			}
			else
			{
			GUI.DrawTexture (new Rect(Screen.width/2 - 214/uiScaleFactor, Screen.height/2 - 100/uiScaleFactor, 429/uiScaleFactor, 152/uiScaleFactor), btnGoToStore);	

			if(GUI.Button (new Rect(Screen.width/2 - 214/uiScaleFactor, Screen.height/2 - 100/uiScaleFactor, 429/uiScaleFactor, 152/uiScaleFactor),"", mySkin))
		          			{
						AudioSource.PlayClipAtPoint (click, transform.position);
						StartCoroutine(InitializeStore());
		         			}
			
			}
			
			
			
			// Matches the test in unlockLevel, so Next appears only when a further level was
			// unlocked.
			if (levelNumber != lastLevel && levelNumber != 12) //if we're not finished
			{
			GUI.DrawTexture (new Rect(Screen.width/2 + 95/uiScaleFactor, Screen.height/2 + 70/uiScaleFactor, 118/uiScaleFactor, 93/uiScaleFactor), texButtonsNext);
			
			if(GUI.Button (new Rect(Screen.width/2 + 95/uiScaleFactor, Screen.height/2 + 70/uiScaleFactor, 118/uiScaleFactor, 93/uiScaleFactor),"", mySkin))
		          			{
						AudioSource.PlayClipAtPoint (click, transform.position);
						// unlockAward must run before the level changes, because
						// InitializeLevelParameters overwrites awardGun with the next level's
						// value.
						unlockAward();
						levelNumber++;
						StartCoroutine(InitializeLevelParameters());
		         			}
			}
			
			}
			
			
			if (levelPassed)
			{			
			GUI.DrawTexture (new Rect(Screen.width/2 - 59/uiScaleFactor, Screen.height/2 + 70/uiScaleFactor, 118/uiScaleFactor, 93/uiScaleFactor), texButtonsRepeat);
			
			if(GUI.Button (new Rect(Screen.width/2 - 59/uiScaleFactor, Screen.height/2 + 70/uiScaleFactor, 118/uiScaleFactor, 93/uiScaleFactor),"", mySkin))
		          			{
						AudioSource.PlayClipAtPoint (click, transform.position);
						// The coroutine sets awardGun again before its first yield, but for the
						// same levelNumber, so unlockAward still grants this level's award.
						StartCoroutine(InitializeLevelParameters());
						unlockAward();
		         			}
			}
			
			
			//no award, got more, try again
			
			if(!levelPassed)
			{
			// After a failed level, Repeat takes the place where Next would be, and the store
			// offer replaces the award.
			GUI.DrawTexture (new Rect(Screen.width/2 + 95/uiScaleFactor, Screen.height/2 + 70/uiScaleFactor, 118/uiScaleFactor, 93/uiScaleFactor), texButtonsRepeat);	
				
			GUI.DrawTexture (new Rect(Screen.width/2 - 214/uiScaleFactor, Screen.height/2 - 100/uiScaleFactor, 429/uiScaleFactor, 152/uiScaleFactor), btnGoToStore);	

			if(GUI.Button (new Rect(Screen.width/2 - 214/uiScaleFactor, Screen.height/2 - 100/uiScaleFactor, 429/uiScaleFactor, 152/uiScaleFactor),"", mySkin))
		          			{
						AudioSource.PlayClipAtPoint (click, transform.position);
						StartCoroutine(InitializeStore());
		         			}
			

			GUI.DrawTexture (new Rect(Screen.width/2 - 85/uiScaleFactor, Screen.height/2 - 165/uiScaleFactor, 161/uiScaleFactor, 25/uiScaleFactor), textTooBad);	
				
			
			if(GUI.Button (new Rect(Screen.width/2 + 95/uiScaleFactor, Screen.height/2 + 70/uiScaleFactor, 118/uiScaleFactor, 93/uiScaleFactor),"", mySkin))
		          			{
						AudioSource.PlayClipAtPoint (click, transform.position);
						StartCoroutine(InitializeLevelParameters());
		         			}
			}
			
			
			GUI.DrawTexture (new Rect(Screen.width/2 - 210/uiScaleFactor, Screen.height/2 + 70/uiScaleFactor, 118/uiScaleFactor, 93/uiScaleFactor), texButtonsMain);
			
			if(GUI.Button (new Rect(Screen.width/2 - 210/uiScaleFactor, Screen.height/2 + 70/uiScaleFactor, 118/uiScaleFactor, 93/uiScaleFactor),"", mySkin))
		          			{
						AudioSource.PlayClipAtPoint (click, transform.position);
						// InitializeMainMenu switches screens only after half a second, and the
						// result panel stays until then.
						StartCoroutine(InitializeMainMenu());
						if (levelPassed) unlockAward();
		         			}
			
			}
			
		}
			
			
		
		if (mainMenuOn)
		{
		// Drawn full-screen under every main-menu page.
		GUI.DrawTexture (new Rect(0, 0, Screen.width, Screen.height), MainBG);
		
		if (firstMenuOn)
		{
			
			GUI.DrawTexture (new Rect(Screen.width/2 - 239/uiScaleFactor, Screen.height/2 - 200/uiScaleFactor, 478/uiScaleFactor, 411/uiScaleFactor), menuBG);	
			
			GUI.DrawTexture (new Rect(Screen.width - 125/uiScaleFactor, Screen.height - 100/uiScaleFactor, 118/uiScaleFactor, 93/uiScaleFactor), btnExit);
			
			
			if(GUI.Button (new Rect(Screen.width - 125/uiScaleFactor, Screen.height - 100/uiScaleFactor, 118/uiScaleFactor, 93/uiScaleFactor),"", mySkin))
		          			{
			 			AudioSource.PlayClipAtPoint (click, transform.position);
						// Saves first, then quits after the delay in SaveAndClose.
						StartCoroutine(SaveAndClose()); 
		         			}
			
			
			GUI.DrawTexture (new Rect(Screen.width/2 - 186/uiScaleFactor, Screen.height/2 - 130/uiScaleFactor, 372/uiScaleFactor, 93/uiScaleFactor), btnPlay);	
			
			if(GUI.Button (new Rect(Screen.width/2 - 186/uiScaleFactor, Screen.height/2 - 130/uiScaleFactor, 372/uiScaleFactor, 93/uiScaleFactor),"", mySkin))
		          			{
						AudioSource.PlayClipAtPoint (click, transform.position);
						// Switches from the first page to level select.
						firstMenuOn = false; targetMenuOn = true;// reset level in GUI
		         			}
			
			
			GUI.DrawTexture (new Rect(Screen.width/2 - 131/uiScaleFactor, Screen.height/2 - 5/uiScaleFactor, 262/uiScaleFactor, 69/uiScaleFactor), btnOptions);	
			
			if(GUI.Button (new Rect(Screen.width/2 - 131/uiScaleFactor, Screen.height/2 - 5/uiScaleFactor, 262/uiScaleFactor, 69/uiScaleFactor),"", mySkin))
		          			{
						AudioSource.PlayClipAtPoint (click, transform.position);
						firstMenuOn = false; optionsMenuOn = true; //go to options
		         			}
			
			GUI.DrawTexture (new Rect(Screen.width/2 - 131/uiScaleFactor, Screen.height/2 + 100/uiScaleFactor, 262/uiScaleFactor, 69/uiScaleFactor), btnStore);	
			
			if(GUI.Button (new Rect(Screen.width/2 - 131/uiScaleFactor, Screen.height/2 + 100/uiScaleFactor, 262/uiScaleFactor, 69/uiScaleFactor),"", mySkin))
		          			{
						AudioSource.PlayClipAtPoint (click, transform.position);
						StartCoroutine(InitializeStore());
		         			}
			
			}
		
			// option menu
			
			if (optionsMenuOn)
			{
			GUI.DrawTexture (new Rect(Screen.width/2 - 239/uiScaleFactor, Screen.height/2 - 200/uiScaleFactor, 478/uiScaleFactor, 411/uiScaleFactor), menuBG);	
				
			GUI.DrawTexture (new Rect(Screen.width - 125/uiScaleFactor, Screen.height - 100/uiScaleFactor, 118/uiScaleFactor, 93/uiScaleFactor), btnBack);	
					
			if(GUI.Button (new Rect(Screen.width - 125/uiScaleFactor, Screen.height - 100/uiScaleFactor, 118/uiScaleFactor, 93/uiScaleFactor),"", mySkin))
		          					{
						AudioSource.PlayClipAtPoint (click, transform.position);
						// Saves the control choices when leaving options, as the in-game options
						// menu does.
						SaveGunsAndLevels();
			            			optionsMenuOn = false;
						firstMenuOn = true;
		         					}
				
			
			GUI.DrawTexture (new Rect(Screen.width/2 - 221/uiScaleFactor, Screen.height/2 - 155/uiScaleFactor, 444/uiScaleFactor, 103/uiScaleFactor), btnSelectJoystick);	
			
			if(GUI.Button (new Rect(Screen.width/2 - 221/uiScaleFactor, Screen.height/2 - 155/uiScaleFactor, 444/uiScaleFactor, 103/uiScaleFactor),"", mySkin))
		          			{
						AudioSource.PlayClipAtPoint (click, transform.position);
			 			joystickOn = 1;
		         				}
			
			
			GUI.DrawTexture (new Rect(Screen.width/2 - 221/uiScaleFactor, Screen.height/2 - 40/uiScaleFactor, 444/uiScaleFactor, 103/uiScaleFactor), btnSelectAccel);	
			
			if(GUI.Button (new Rect(Screen.width/2 - 221/uiScaleFactor, Screen.height/2 - 40/uiScaleFactor, 444/uiScaleFactor, 103/uiScaleFactor),"", mySkin))
		          			{
						AudioSource.PlayClipAtPoint (click, transform.position);
			 			joystickOn = 0;
		          			}
					
					
					GUI.DrawTexture (new Rect(Screen.width/2 - 215/uiScaleFactor, Screen.height/2 + 70/uiScaleFactor, 428/uiScaleFactor, 120/uiScaleFactor), btnSensetivity);	
				
					
					
					if(GUI.Button (new Rect(Screen.width/2 - 215/uiScaleFactor, Screen.height/2 + 90/uiScaleFactor, 120/uiScaleFactor, 100/uiScaleFactor),"", mySkin))
					{
						AudioSource.PlayClipAtPoint (click, transform.position);
						sensetivity = 0.4f;
					}
					
					if(GUI.Button (new Rect(Screen.width/2 - 60/uiScaleFactor, Screen.height/2 + 90/uiScaleFactor, 120/uiScaleFactor, 100/uiScaleFactor),"", mySkin))
					{
						AudioSource.PlayClipAtPoint (click, transform.position);
						sensetivity = 1f;
					}
					
					if(GUI.Button (new Rect(Screen.width/2 + 95/uiScaleFactor, Screen.height/2 + 90/uiScaleFactor, 120/uiScaleFactor, 100/uiScaleFactor),"", mySkin))
					{
						AudioSource.PlayClipAtPoint (click, transform.position);
						sensetivity = 2.4f;
					}
					
					if (joystickOn == 1) GUI.DrawTexture (new Rect(Screen.width/2 + 136/uiScaleFactor, Screen.height/2 - 125/uiScaleFactor, 42/uiScaleFactor, 42/uiScaleFactor), btnRadio);
					else GUI.DrawTexture (new Rect(Screen.width/2 + 136/uiScaleFactor, Screen.height/2 - 9/uiScaleFactor, 42/uiScaleFactor, 42/uiScaleFactor), btnRadio);
					
					if (sensetivity == 0.4f) GUI.DrawTexture (new Rect(Screen.width/2 - 169/uiScaleFactor, Screen.height/2 + 141/uiScaleFactor, 27/uiScaleFactor, 27/uiScaleFactor), btnRadio);
					if (sensetivity == 1) GUI.DrawTexture (new Rect(Screen.width/2 - 13/uiScaleFactor, Screen.height/2 + 141/uiScaleFactor, 27/uiScaleFactor, 27/uiScaleFactor), btnRadio);
					if (sensetivity == 2.4f) GUI.DrawTexture (new Rect(Screen.width/2 + 143/uiScaleFactor, Screen.height/2 + 141/uiScaleFactor, 27/uiScaleFactor, 27/uiScaleFactor), btnRadio);
				}
				
				
				if (targetMenuOn)
				{
					GUI.DrawTexture (new Rect(Screen.width/2 - 239/uiScaleFactor, Screen.height/2 - 200/uiScaleFactor, 478/uiScaleFactor, 411/uiScaleFactor), menuBG);	
			
					GUI.DrawTexture (new Rect(Screen.width - 125/uiScaleFactor, Screen.height - 100/uiScaleFactor, 118/uiScaleFactor, 93/uiScaleFactor), btnBack);	
					
					if(GUI.Button (new Rect(Screen.width - 125/uiScaleFactor, Screen.height - 100/uiScaleFactor, 118/uiScaleFactor, 93/uiScaleFactor),"", mySkin))
		          				{
							AudioSource.PlayClipAtPoint (click, transform.position);
			            				targetMenuOn = false;
							firstMenuOn = true;
		         				}
					
					
					
					
					// targetPageNumber 1 shows level slots 0, 1 and 2. A locked slot shows its
					// texture with no button.
					if(targetUnlocked[targetPageNumber*3 - 3] == 1)
					{
						GUI.DrawTexture (new Rect(Screen.width/2 - 222/uiScaleFactor, Screen.height/2 - 154/uiScaleFactor, 444/uiScaleFactor, 103/uiScaleFactor), btnTarget[targetPageNumber*3 - 3]);
				
						if(GUI.Button (new Rect(Screen.width/2 - 222/uiScaleFactor, Screen.height/2 - 154/uiScaleFactor, 444/uiScaleFactor, 103/uiScaleFactor),"", mySkin))
		          				{
							AudioSource.PlayClipAtPoint (click, transform.position);
							levelNumber = targetSlots[targetPageNumber*3 - 3];
							StartCoroutine(InitializeLevelParameters());
							// InitializeLevelParameters has already set isLoading before its first
							// yield, so the loading overlay covers the switch from the menu
							// straight away.
							mainMenuOn = false;
		         				}
					}
			
					else GUI.DrawTexture (new Rect(Screen.width/2 - 222/uiScaleFactor, Screen.height/2 - 154/uiScaleFactor, 444/uiScaleFactor, 103/uiScaleFactor), btnTargetLocked[targetPageNumber*3 - 3]);
						
					
					
					
					if(targetUnlocked[targetPageNumber*3 - 2] == 1)
					{
						GUI.DrawTexture (new Rect(Screen.width/2 - 222/uiScaleFactor, Screen.height/2 - 39/uiScaleFactor, 444/uiScaleFactor, 103/uiScaleFactor), btnTarget[targetPageNumber*3 - 2]);
				
						if(GUI.Button (new Rect(Screen.width/2 - 222/uiScaleFactor, Screen.height/2 - 39/uiScaleFactor, 444/uiScaleFactor, 103/uiScaleFactor),"", mySkin))
		          				{
							AudioSource.PlayClipAtPoint (click, transform.position);
							levelNumber = targetSlots[targetPageNumber*3 - 2];
							StartCoroutine(InitializeLevelParameters());
							mainMenuOn = false;
		         				}
					}
					
					else GUI.DrawTexture (new Rect(Screen.width/2 - 222/uiScaleFactor, Screen.height/2 - 39/uiScaleFactor, 444/uiScaleFactor, 103/uiScaleFactor), btnTargetLocked[targetPageNumber*3 - 2]);	
			
			
					if(targetUnlocked[targetPageNumber*3 - 1] == 1)
					{
						GUI.DrawTexture (new Rect(Screen.width/2 - 222/uiScaleFactor, Screen.height/2 + 76/uiScaleFactor, 444/uiScaleFactor, 103/uiScaleFactor), btnTarget[targetPageNumber*3 - 1]);
				
						if(GUI.Button (new Rect(Screen.width/2 - 222/uiScaleFactor, Screen.height/2 + 76/uiScaleFactor, 444/uiScaleFactor, 103/uiScaleFactor),"", mySkin))
		          				{
							AudioSource.PlayClipAtPoint (click, transform.position);
							levelNumber = targetSlots[targetPageNumber*3 - 1];
							StartCoroutine(InitializeLevelParameters());
							mainMenuOn = false;
		         				}
					}
			
					else GUI.DrawTexture (new Rect(Screen.width/2 - 222/uiScaleFactor, Screen.height/2 + 76/uiScaleFactor, 444/uiScaleFactor, 103/uiScaleFactor), btnTargetLocked[targetPageNumber*3 - 1]);	
					
					
					
					GUI.DrawTexture (new Rect(Screen.width/2 + 260/uiScaleFactor, Screen.height/2 - 50/uiScaleFactor, 49/uiScaleFactor, 109/uiScaleFactor), texButtonsArrowR);	
			
					if(GUI.Button (new Rect(Screen.width/2 + 250/uiScaleFactor, Screen.height/2 - 50/uiScaleFactor, 100/uiScaleFactor, 109/uiScaleFactor),"", mySkin))
					{
						AudioSource.PlayClipAtPoint (triggerEmpty, transform.position);
						// The page change is limited to between 1 and targetPageNumberMax.
						if (targetPageNumber < targetPageNumberMax) targetPageNumber++;
					}
					
					GUI.DrawTexture (new Rect(Screen.width/2 - 310/uiScaleFactor, Screen.height/2 - 50/uiScaleFactor, 49/uiScaleFactor, 109/uiScaleFactor), texButtonsArrowL);	
					
					if(GUI.Button (new Rect(Screen.width/2 - 350/uiScaleFactor, Screen.height/2 - 50/uiScaleFactor, 100/uiScaleFactor, 109/uiScaleFactor),"", mySkin))
					{
						AudioSource.PlayClipAtPoint (triggerEmpty, transform.position);
						if (targetPageNumber > 1) targetPageNumber--;
					}
				}
			}
			
			
			//store menu
			
			if (storeOn)
			{
				// The store draws outside the main-menu block, so it shows whenever storeOn is
				// set.
				GUI.DrawTexture (new Rect(Screen.width/2 - 239/uiScaleFactor, Screen.height/2 - 155/uiScaleFactor, 478/uiScaleFactor, 305/uiScaleFactor), firstMenuBG);	
				
				GUI.DrawTexture (new Rect(Screen.width - 125/uiScaleFactor, Screen.height - 100/uiScaleFactor, 118/uiScaleFactor, 93/uiScaleFactor), btnBack);	
					
				if(GUI.Button (new Rect(Screen.width - 125/uiScaleFactor, Screen.height - 100/uiScaleFactor, 118/uiScaleFactor, 93/uiScaleFactor),"", mySkin))
		          			{
						AudioSource.PlayClipAtPoint (click, transform.position);
						BackFromStore(); 
		         			}
				
				
				// Shows the unlocked version of the button once UnlockGuns has set gunsOpen.
				if (gunsOpen == 0) GUI.DrawTexture (new Rect(Screen.width/2 - 214/uiScaleFactor, Screen.height/2 - 75/uiScaleFactor, 429/uiScaleFactor, 152/uiScaleFactor), btnUnlockGuns);	
				
				else GUI.DrawTexture (new Rect(Screen.width/2 - 214/uiScaleFactor, Screen.height/2 - 75/uiScaleFactor, 429/uiScaleFactor, 152/uiScaleFactor), btnUnlockGunsUnlocked);	
				
			}
				
				
				
		if (isLoading)
		{
			// Drawn last, so the loading screen covers everything else drawn in this pass.
			GUI.DrawTexture (new Rect(0, 0, Screen.width, Screen.height), loadingBG);
			GUI.Label(new Rect(20, 10, 200, 30), "Loading...", mySkin);
		}	
		
		
	
		
	}
	
	
	public virtual void Main () { //placed in objects
		
	}
}
