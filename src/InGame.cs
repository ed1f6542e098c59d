/*
 * The level's state, shared with the level scripts through statics. Awake resets the run and finds
 * the objects the other scripts reach through this class, then sets running. A tutorial panel's
 * button resumes the paused game. Once the level is complete and the runner has stopped, the
 * progress is saved and the level select comes back; after a game over it comes back unsaved.
 */
using UnityEngine;

public class InGame : MonoBehaviour
{
	public static bool running;

	public static string selectedChar;

	public static string allowedButton;

	public static string allowText;

	public static int playerLives;

	public static float shockTimer;

	public static bool shockable;

	public static bool noHit;

	public static int hits;

	public static bool vibrate;

	public static bool slowMo;

	public static bool usedSlowmo;

	public static bool levelComplete;

	public static bool gameOver;

	public static bool toMenu;

	public static bool playSteps;

	public static GameObject boots;

	public static GameObject coat;

	public static GameObject hat;

	public static bool hasBoots;

	public static bool hasCoat;

	public static bool hasHat;

	public static Transform hipTrans;

	public static GarfieldController myGarfield;

	public static GameObject[] lifeSprites;

	public static GameObject[] buttonGlows;

	public static GameObject floorCollider;

	public static AudioSource levelMusic;

	public static UIPanelManager panelMgr;

	public static float cachedTimescale;

	public static int score;

	public static int pendingScore;

	public static int gotCollected;

	public static float lastScoreTime;

	public static SpriteText scoreText;

	public static SpriteText myText;

	public static ParticleSystem textParticles;

	private bool leaving;

	private void Awake()
	{
		score = 0;
		pendingScore = 0;
		gotCollected = 0;
		lastScoreTime = 0f;
		hits = 0;
		noHit = true;
		shockable = true;
		shockTimer = 0f;
		levelComplete = false;
		gameOver = false;
		slowMo = false;
		usedSlowmo = false;
		allowedButton = "all";
		allowText = "none";
		playSteps = true;
		cachedTimescale = 1f;
		vibrate = PlayerPrefs.GetString("vibrate") == "on";

		hipTrans = GameObject.FindGameObjectWithTag("Hip").transform;
		myGarfield = GameObject.Find("Character").GetComponent<GarfieldController>();
		// Levels 1 to 5 are run by Odie, whose model is polymsh16.
		if (GameObject.Find("polymsh16") != null)
		{
			selectedChar = "odie";
		}
		else
		{
			selectedChar = "garfield";
		}
		lifeSprites = new GameObject[3];
		for (int i = 0; i < lifeSprites.Length; i++)
		{
			lifeSprites[i] = GameObject.Find("SpriteLife" + (i + 1));
		}
		playerLives = lifeSprites.Length;
		// In tutorial order: Tutorial_1_1, Tutorial_1_2, Tutorial_2_1, Tutorial_3_1, Tutorial_4_1.
		buttonGlows = new GameObject[5];
		for (int i = 0; i < buttonGlows.Length; i++)
		{
			buttonGlows[i] = GameObject.Find("ButtonGlow" + (i + 1));
			buttonGlows[i].active = false;
		}
		floorCollider = GameObject.Find("_LevelFloor_Collider");
		scoreText = GameObject.Find("Label_Score").GetComponent<SpriteText>();
		myText = GameObject.Find("Label_IngameText").GetComponent<SpriteText>();
		textParticles = GameObject.Find("Particle_Text").GetComponent<ParticleSystem>();
		levelMusic = base.audio;
		panelMgr = GameObject.Find("PanelManager").GetComponent<UIPanelManager>();
		// An accessory is worn when its renderer is on; HideChar and ShowChar keep to that.
		boots = GameObject.Find("Boots");
		coat = GameObject.Find("Coat");
		hat = GameObject.Find("Hat");
		hasBoots = boots.renderer.enabled;
		hasCoat = coat.renderer.enabled;
		hasHat = hat.renderer.enabled;
		running = true;
	}

	private void Update()
	{
		if (leaving)
		{
			return;
		}
		// GarfieldController disables itself once the runner has slowed to a stop.
		if (levelComplete && !myGarfield.enabled)
		{
			leaving = true;
			SaveProgress();
			BackToLevelSelect();
		}
		else if (gameOver)
		{
			leaving = true;
			Invoke("BackToLevelSelect", 2f);
		}
	}

	/// <summary>
	/// Invoked by the button on a tutorial panel, which paused the game when it came in.
	/// </summary>
	private void ButtonResume()
	{
		panelMgr.Dismiss();
		Time.timeScale = cachedTimescale;
		allowedButton = "all";
		foreach (GameObject glow in buttonGlows)
		{
			glow.active = false;
		}
	}

	private void BackToLevelSelect()
	{
		running = false;
		MainMenu.bringPlay = true;
		Application.LoadLevel("Scene_00_Main");
	}

	private void SaveProgress()
	{
		int level = MainMenu.levelNumber;
		int locked = PlayerPrefs.GetInt("levellocked");
		int unlocked = level + 2;
		// The lite version stops at 6; the menu raises 6 to 7 once the full version is bought.
		if (!MainMenu.isFullVersion && unlocked > 6)
		{
			unlocked = 6;
		}
		if (unlocked > locked)
		{
			// A new story chapter opens where MainMenu.ButtonStory moves its storyend.
			foreach (int chapter in new int[] { 6, 10, 14, 17 })
			{
				if (locked < chapter && unlocked >= chapter)
				{
					PlayerPrefs.SetString("newstory", "yes");
				}
			}
			PlayerPrefs.SetInt("levellocked", unlocked);
		}

		string[] medals = { string.Empty, "bronze", "silver", "gold" };
		string medal = "bronze";
		if (hits == 0)
		{
			medal = "gold";
		}
		else if (hits == 1)
		{
			medal = "silver";
		}
		if (System.Array.IndexOf(medals, medal) > System.Array.IndexOf(medals, PlayerPrefs.GetString(level.ToString())))
		{
			PlayerPrefs.SetString(level.ToString(), medal);
		}

		if (gotCollected == 1)
		{
			PlayerPrefs.SetString("bonus" + level, "found");
			PlayerPrefs.SetString("newbonus", "yes");
		}
		PlayerPrefs.SetString("wp" + level, "yes");
		if (level >= 5)
		{
			PlayerPrefs.SetString("completed", "yes");
		}
	}
}
