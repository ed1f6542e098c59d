/*
 * Builds the main menu from saved progress and routes the player to levels, story, bonus panels
 * and purchases. Awake reads PlayerPrefs, which InitPlayerPrefs seeds on first run, to decide
 * which level buttons, locks, arrows, collectible meshes, achievement covers and endless modes
 * stay in the scene. Level buttons call LevelN methods by name; each checks lockedLevel and then
 * calls Loading, which loads the chosen scene. Static fields such as the bring flags, levelName
 * and lockedLevel keep their values across scene loads. Update acts on at most one bring flag per
 * frame and then clears it.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;
using UnityEngine;

public class MainMenu : MonoBehaviour
{
	
	private SpriteText text1Inst; 
	private SpriteText text2Inst; 
	private SpriteText text3Inst; 

	
	private UIStateToggleBtn soundButton;
	private UIStateToggleBtn vibrateButton;
	private UIButton levelButton;
	private UIButton tempButton;
	/// <summary>
	/// Flipped by ButtonBarButton on each call.
	/// </summary>
	private bool buttonsOut;
	private UIPanel exitPanel;
	private SpriteText achieveDescription;
	public Material blackMaterial;
	private UIScrollList achieveScrollList;
	/// <summary>
	/// Parallel arrays: scaleButton[i] is the UIButton on scaleButtonObj[i]; each gets
	/// ButtonInputDelegate for press feedback.
	/// </summary>
	private GameObject[] scaleButtonObj;
	private UIButton[] scaleButton;
	private GameObject scaleObj;
	private PackedSprite newSprite;
	private PackedSprite newSprite2;
	
	/// <summary>
	/// Covers over the six wallpaper thumbnails; ButtonWallpapers makes each one transparent once
	/// lockedLevel passes its threshold.
	/// </summary>
	private GameObject dark1;
	private GameObject dark2;
	private GameObject dark3;
	private GameObject dark4;
	private GameObject dark5;
	private GameObject dark6;

	/// <summary>
	/// Index 0 is the collectibles tab, 1 achievements, 2 wallpapers; ButtonBonus gives the shown
	/// tab state 0 and the other two state 1.
	/// </summary>
	private UIPanelTab[] tab;

	public static UIPanelManager panelMgr;
	public static UIPanelManager bonusPanelMgr;
	/// <summary>
	/// Set by the LevelN methods just before Loading, which reads both values.
	/// </summary>
	public static int levelNumber;
	public static string levelName="Scene_00_Main";
	/// <summary>
	/// Static request flags: Update checks them in a fixed order, acts on at most one per frame and
	/// resets it.
	/// </summary>
	public static bool bringPlay=false;
	public static bool bringMain=false;
	public static bool bringAd=false;
	public static bool bringBonus=false;
	public static bool bringUpgrade=false;
	public static bool bringShop=false;
	public static bool bringSplash=true;
	/// <summary>
	/// Subpanel that ButtonBonus opens; after each use it is reset to the collectibles subpanel.
	/// </summary>
	public static string selBonusPanel="SubPanelCollectibles";
	/// <summary>
	/// Width-to-height ratio times 0.753; for an 800x480 screen that is 1.667 * 0.753, about 1.255.
	/// </summary>
	public static float screenScale;
	/// <summary>
	/// One past the highest playable level: level N can be loaded only while lockedLevel &gt; N, so
	/// the first-run value 2 allows level 1 alone.
	/// </summary>
	public static int lockedLevel;
	/// <summary>
	/// Static, so the ad check in Awake happens once per process and not on every return to the
	/// menu.
	/// </summary>
	public static bool justLaunched=true;
	public static float exitTimer=0;
	public static SpriteText labelCollectibles;
	public static float mainAudioPos;
	public static GameObject currentLevelButton;
	public static GameObject playButton;
	public static GameObject glowEffect;
	public static bool isCracked=false;
	/// <summary>
	/// True only when the saved int "isFullVersion" equals 2.
	/// </summary>
	public static bool isFullVersion=false;
	/// <summary>
	/// Set by the billing-supported event; ButtonBuyFull starts a purchase only when it is true.
	/// </summary>
	public static bool isBillingSupported;
	
	void Awake()
	{
		// Time.timeScale is engine-wide, so setting it to 1 here keeps any value left by another
		// scene from carrying into the menu.
		Application.targetFrameRate = 50;
		if (!Screen.fullScreen) Screen.fullScreen = !Screen.fullScreen;
		Time.timeScale = 1.0f;
		exitTimer = 0.0f;
		
		// A purchase only writes the value 2; isFullVersion itself is updated on the next Awake
		// that reads it.
		if (PlayerPrefs.GetInt("isFullVersion")==2)
		{
			isFullVersion=true;
			GameObject.Find("Button_Main_BuyFull").SetActive(false);
		}
		else
		{
			GoogleIAB.billingSupportedEvent += () => isBillingSupported = true;
			GoogleIAB.purchaseSucceededEvent += sku => PlayerPrefs.SetInt("isFullVersion",2);
			GoogleIAB.init("YOUR_GOOGLE_PLAY_PUBLIC_KEY");
			Muneris.LoadTakeover("MainMenu", new TakeoverDelegate());
		}
		
		// Every object tagged ScaleBG is scaled by the same factor in x and y.
		screenScale=(float)Screen.width/(float)Screen.height*0.753f;
		GameObject[] backGrounds = GameObject.FindGameObjectsWithTag("ScaleBG");
		foreach(GameObject bg in backGrounds)
		{
			bg.transform.localScale=new Vector3(screenScale,screenScale,1);                    
		}
		
		// Must run before the reads of "levellocked" and "installdate" below, or a first run would
		// read defaults that were never written.
		InitPlayerPrefs();
		
		lockedLevel=PlayerPrefs.GetInt("levellocked");
		
		// The lite version can only get up to lockedLevel 6, which means level 5 is done; after
		// buying, progress is moved to 7 so level 6 opens.
		if (lockedLevel==6 && isFullVersion)
		{
			PlayerPrefs.SetInt("levellocked",7);	
			lockedLevel=7;
		}
			
		scaleObj = GameObject.Find("ScaleObject");
		glowEffect = GameObject.Find("GlowEffect");
		
		dark1 = GameObject.Find("Dark_Wallpaper_1");
		dark2 = GameObject.Find("Dark_Wallpaper_5");
		dark3 = GameObject.Find("Dark_Wallpaper_9");
		dark4 = GameObject.Find("Dark_Wallpaper_13");
		dark5 = GameObject.Find("Dark_Wallpaper_15");
		dark6 = GameObject.Find("Dark_Wallpaper_16");
		
		newSprite = GameObject.Find("SpriteNew").GetComponent("PackedSprite") as PackedSprite;
		// The "new" badges animate while their flag is "yes" and are hidden otherwise.
		if (PlayerPrefs.GetString("newbonus")=="yes")
		{
			newSprite.PlayAnim(0);
		}
		else
		{
			newSprite.gameObject.SetActive(false);
		}

		newSprite2 = GameObject.Find("SpriteNew2").GetComponent("PackedSprite") as PackedSprite;
		if (PlayerPrefs.GetString("newstory")=="yes")
		{
			newSprite2.PlayAnim(0);
		}
		else
		{
			newSprite2.gameObject.SetActive(false);
		}
		
		panelMgr = GameObject.Find("PanelManager").gameObject.GetComponent("UIPanelManager") as UIPanelManager;
		bonusPanelMgr = GameObject.Find("SubPanelManager").gameObject.GetComponent("UIPanelManager") as UIPanelManager;
		
		soundButton = GameObject.Find("Button_Main_Sound").GetComponent("UIStateToggleBtn") as UIStateToggleBtn;
		vibrateButton = GameObject.Find("Button_Main_Vibrate").GetComponent("UIStateToggleBtn") as UIStateToggleBtn;
		// The stored "on" or "off" string is passed straight in as the toggle state.
		vibrateButton.SetToggleState(PlayerPrefs.GetString("vibrate"));
		
		labelCollectibles = GameObject.Find("Label_Collectibles_Info").GetComponent("SpriteText") as SpriteText;
		achieveDescription = GameObject.Find("Label_Achieve_Description").GetComponent("SpriteText") as SpriteText;

		achieveScrollList = GameObject.Find("ScrollList_Achievements").GetComponent("UIScrollList") as UIScrollList;
		achieveScrollList.AddItemSnappedDelegate(ScrollListSnappedDelegate);
		
		// Only "on" or "off" change anything; any other stored value leaves both the toggle and
		// the listener volume as they were.
		if (PlayerPrefs.GetString("sound")=="on")
		{
			soundButton.SetToggleState("on");
			AudioListener.volume = 1.0f;
		}

		if (PlayerPrefs.GetString("sound")=="off")
		{
			soundButton.SetToggleState("off");
			AudioListener.volume = 0.0f;
		}
		
		scaleButtonObj = GameObject.FindGameObjectsWithTag("ScaleButton");
		scaleButton = new UIButton[scaleButtonObj.Length];
		
		int index=0;
		foreach(GameObject sb in scaleButtonObj)
		{
				scaleButton[index] = sb.GetComponent("UIButton") as UIButton;
				scaleButton[index].AddInputDelegate(ButtonInputDelegate);
				index++;
		}
			
		isCracked=false;
		
		int colCounter=0;
		
		// Achievements 1 to 24: each one marked "yes" has its dark cover removed.
		for (int i=1;i<25;i++)
		{
			if (PlayerPrefs.GetString("achieve_"+i.ToString())=="yes")
			{
				Destroy(GameObject.Find("Dark_Achieve_"+i.ToString()));
			}
		}
		
		// The loop below runs i from 1 to levels-1, so levels 1 to 15 in the full version and 1 to
		// 5 in lite; level 16 and the endless modes are handled after it.
		int levels=16;
		
		// Lite: all objects for levels 6 to 16 and both endless modes are removed.
		if (!isFullVersion)
		{
			for (int i=6;i<=16;i++)
			{
				Destroy(GameObject.Find("ButtonLevel"+i.ToString()));
				Destroy(GameObject.Find("ButtonLocked"+i.ToString()));
				Destroy(GameObject.Find("SpriteArrow"+i.ToString()));
			}
			
			
			Destroy(GameObject.Find("ButtonEndlessEasy"));
			Destroy(GameObject.Find("ButtonEndlessHard"));
			Destroy(GameObject.Find("ButtonLocked17"));
			Destroy(GameObject.Find("ButtonLocked18"));
			Destroy(GameObject.Find("SpriteArrow17"));
			Destroy(GameObject.Find("SpriteArrow18"));
			
			levels=6;

		}
		
		for (int i=1;i<levels;i++)
		{
			levelButton = GameObject.Find("ButtonLevel"+i).GetComponent("UIButton") as UIButton;
			tempButton = GameObject.Find("ButtonLocked"+i).GetComponent("UIButton") as UIButton;
			GameObject arrow = GameObject.Find("SpriteArrow"+i);

			// Level i is still locked. Its play button goes, and locked placeholders are kept only
			// up to the end of the current group of four. For example, with lockedLevel 3, levels
			// 3 and 4 show locks, while from level 5 on the check lockedLevel<6 && i>4 removes the
			// lock and arrow.
			if (lockedLevel < (i+1))
			{
				Destroy(levelButton.gameObject);
				if (lockedLevel<14 && i>12)
				{
					Destroy(tempButton.gameObject);
					Destroy(arrow);
				}
				if (lockedLevel<10 && i>8)
				{
					Destroy(tempButton.gameObject);
					Destroy(arrow);
				}
				if (lockedLevel<6 && i>4)
				{
					Destroy(tempButton.gameObject);
					Destroy(arrow);
				}
			}
			else
			{
				// Unlocked: the lock goes and the level button copies one of four shared template
				// buttons, picked by the medal saved under the key i. The template's text is
				// overwritten each pass before Copy.
				Destroy(tempButton.gameObject);

				string tempString = PlayerPrefs.GetString(i.ToString());
				 
				if (tempString=="bronze")
					tempButton = GameObject.Find("ButtonPawBronze").GetComponent("UIButton") as UIButton;
				else if (tempString=="silver")	
					tempButton = GameObject.Find("ButtonPawSilver").GetComponent("UIButton") as UIButton;
				else if (tempString=="gold")	
					tempButton = GameObject.Find("ButtonPawGold").GetComponent("UIButton") as UIButton;
				else
					tempButton = GameObject.Find("ButtonPawBrown").GetComponent("UIButton") as UIButton;

				tempButton.Text = i.ToString();

				levelButton.Copy(tempButton);
				// Names the method the button invokes, one of the LevelN methods below.
				levelButton.methodToInvoke="Level"+i;
			}
			
			// A non-empty entry means the level has a collectible; if not found, its mesh is
			// blacked out, and otherwise it counts toward colCounter.
			if (LevelsClass.levelCollectibles[i]!=string.Empty)
			{
				if (PlayerPrefs.GetString("bonus"+i)!="found")
				{
					Renderer tempRenderer = GameObject.Find("bonus"+i+"_mesh").renderer;
					tempRenderer.material = blackMaterial;
				}
				else
				{
					colCounter++;
				}
			}
		}
		
		
		if (isFullVersion)
		{
			// colCounter counts only levels 1 to 15, so all 12 collectibles there must be found to
			// unlock level 16; the "bonuslevel" pref is what Level16 checks.
			if (colCounter==12)
			{
				//all collectibles found, unlock bonus level
				PlayerPrefs.SetString("bonuslevel","yes");
				
				tempButton = GameObject.Find("ButtonLocked16").GetComponent("UIButton") as UIButton;
				Destroy(tempButton.gameObject);
				
				string tempString = PlayerPrefs.GetString(16.ToString());
				 
				if (tempString=="bronze")
					tempButton = GameObject.Find("ButtonPawBronze").GetComponent("UIButton") as UIButton;
				else if (tempString=="silver")	
					tempButton = GameObject.Find("ButtonPawSilver").GetComponent("UIButton") as UIButton;
				else if (tempString=="gold")	
					tempButton = GameObject.Find("ButtonPawGold").GetComponent("UIButton") as UIButton;
				else
					tempButton = GameObject.Find("ButtonPawBrown").GetComponent("UIButton") as UIButton;

				tempButton.Text = 16.ToString();

				levelButton = GameObject.Find("ButtonLevel16").GetComponent("UIButton") as UIButton;
				levelButton.Copy(tempButton);
				levelButton.methodToInvoke = "Level16";
			}
			else if (lockedLevel<=13)
			{
				//Destroy level 16
				tempButton = GameObject.Find("ButtonLocked16").GetComponent("UIButton") as UIButton;
				Destroy(tempButton.gameObject);
				tempButton = GameObject.Find("ButtonLevel16").GetComponent("UIButton") as UIButton;
				Destroy(tempButton.gameObject);
				GameObject arrow16 = GameObject.Find("SpriteArrow16");
				Destroy(arrow16);
			}
			else
			{
				//Level should be unlocked, but not all collectibles are found yet
				tempButton = GameObject.Find("ButtonLevel16").GetComponent("UIButton") as UIButton;
				Destroy(tempButton.gameObject);
			}
			
			
			// Endless easy becomes visible at lockedLevel 10 and endless hard at 14, the same
			// thresholds LevelEndlessEasy and LevelEndlessHard check.
			if (lockedLevel<=9)
			{
				//Destroy level 17
				tempButton = GameObject.Find("ButtonLocked17").GetComponent("UIButton") as UIButton;
				Destroy(tempButton.gameObject);
				tempButton = GameObject.Find("ButtonEndlessEasy").GetComponent("UIButton") as UIButton;
				Destroy(tempButton.gameObject);
				GameObject arrow17 = GameObject.Find("SpriteArrow17");
				Destroy(arrow17);
			}
			else
			{
				tempButton = GameObject.Find("ButtonLocked17").GetComponent("UIButton") as UIButton;
				Destroy(tempButton.gameObject);
			}			
			
			if (lockedLevel<=13)
			{
				//Destroy level 18
				tempButton = GameObject.Find("ButtonLocked18").GetComponent("UIButton") as UIButton;
				Destroy(tempButton.gameObject);
				tempButton = GameObject.Find("ButtonEndlessHard").GetComponent("UIButton") as UIButton;
				Destroy(tempButton.gameObject);
				GameObject arrow18 = GameObject.Find("SpriteArrow18");
				Destroy(arrow18);
			}
			else
			{
				tempButton = GameObject.Find("ButtonLocked18").GetComponent("UIButton") as UIButton;
				Destroy(tempButton.gameObject);
			}
		}
		else
		{
			// Lite: blacks out the collectible meshes for levels 6 to 15 that exist in the scene.
			for (int i=6;i<16;i++)
			{
				if (GameObject.Find("bonus"+i+"_mesh") != null)
				{
					Renderer tempRenderer = GameObject.Find("bonus"+i+"_mesh").renderer;
					tempRenderer.material = blackMaterial;
				}
			}
		}
		
		// "installdate" is always written by InitPlayerPrefs, since it fills in an empty value.
		DateTime installDate = DateTime.Parse(PlayerPrefs.GetString("installdate"));
		DateTime currentDate = DateTime.Now;
		
		// Only between 2 and 5 days after install, and only the highest passed mark is reported.
		// For example, 3.5 days after install the 4-day test fails and the 3-day one passes, so
		// return_3rd_day is sent; this repeats on every Awake inside that window.
		if (DateTime.Compare(installDate.AddDays(5),currentDate)>0)
		{

			if (DateTime.Compare(installDate.AddDays(4),currentDate)<0) 
			{
			 	
				Muneris.CompleteAction("return_4th_day");
				
			} 
			else if (DateTime.Compare(installDate.AddDays(3),currentDate)<0)
			{
				
				Muneris.CompleteAction("return_3rd_day");
			
			}
			else if (DateTime.Compare(installDate.AddDays(2),currentDate)<0)
			{
				
				Muneris.CompleteAction("return_2nd_day");
				
			}
		}
		
		// Each unlocked wallpaper is written once as a PNG to this external folder, then added to
		// the gallery; the File.Exists check stops it from being written again on later launches.
		string path = "/mnt/sdcard/garfieldWallpapers";

		if (!Directory.Exists(path))
		{
			Directory.CreateDirectory(path);
		}	
		
		Texture2D wallpaper;
		
		if (PlayerPrefs.GetString("wp5")=="yes" && !File.Exists(path+"/garfield_wp5.png"))
		{
			wallpaper = Resources.Load("Wallpapers/garfield_wp5") as Texture2D;
			File.WriteAllBytes(path+"/garfield_wp5.png",wallpaper.EncodeToPNG());
			EtceteraAndroid.saveImageToGallery(path+"/garfield_wp5.png","GarfieldLevel5");
		}
		
		
		if (PlayerPrefs.GetString("wp9")=="yes" && !File.Exists(path+"/garfield_wp9.png"))
		{
			wallpaper = Resources.Load("Wallpapers/garfield_wp9") as Texture2D;
			File.WriteAllBytes(path+"/garfield_wp9.png",wallpaper.EncodeToPNG());
			EtceteraAndroid.saveImageToGallery(path+"/garfield_wp9.png","GarfieldLevel9");
		}
		
		
		if (PlayerPrefs.GetString("wp13")=="yes" && !File.Exists(path+"/garfield_wp13.png"))
		{
			wallpaper = Resources.Load("Wallpapers/garfield_wp13") as Texture2D;
			File.WriteAllBytes(path+"/garfield_wp13.png",wallpaper.EncodeToPNG());
			EtceteraAndroid.saveImageToGallery(path+"/garfield_wp13.png","GarfieldLevel13");
		}
		
		
		if (PlayerPrefs.GetString("wp1")=="yes" && !File.Exists(path+"/garfield_wp1.png"))
		{
			wallpaper = Resources.Load("Wallpapers/garfield_wp1") as Texture2D;
			File.WriteAllBytes(path+"/garfield_wp1.png",wallpaper.EncodeToPNG());			
			EtceteraAndroid.saveImageToGallery(path+"/garfield_wp1.png","GarfieldLevel1");
		}
		
		
		if (PlayerPrefs.GetString("wp15")=="yes" && !File.Exists(path+"/garfield_wp15.png"))
		{
			wallpaper = Resources.Load("Wallpapers/garfield_wp15") as Texture2D;
			File.WriteAllBytes(path+"/garfield_wp15.png",wallpaper.EncodeToPNG());
			EtceteraAndroid.saveImageToGallery(path+"/garfield_wp15.png","GarfieldLevel15");
		}
		
		
		if (PlayerPrefs.GetString("wp16")=="yes" && !File.Exists(path+"/garfield_wp16.png"))
		{
			wallpaper = Resources.Load("Wallpapers/garfield_wp16") as Texture2D;
			File.WriteAllBytes(path+"/garfield_wp16.png",wallpaper.EncodeToPNG());
			EtceteraAndroid.saveImageToGallery(path+"/garfield_wp16.png","GarfieldLevel16");
		}				
		
		
		string[] files = Directory.GetFiles(path);

		wallpaper = null;
		
		tab = new UIPanelTab[3];
		tab[0] = GameObject.Find("PanelTab_Collectibles").GetComponent<UIPanelTab>();
		tab[1] = GameObject.Find("PanelTab_Achievements").GetComponent<UIPanelTab>();
		tab[2] = GameObject.Find("PanelTab_Wallpapers").GetComponent<UIPanelTab>();
		
		// The button for the highest playable level, which BlinkCurrentLevel pulses. For example,
		// lockedLevel 4 gives ButtonLevel3; if no such object exists the field is null, and
		// BlinkCurrentLevel checks for that.
		currentLevelButton = GameObject.Find("ButtonLevel"+(lockedLevel-1));
		playButton = GameObject.Find("Button_Main_Play");
		// Pulses the play button every 0.8 s from the start.
		InvokeRepeating("BlinkPlayButton", 0f, 0.8f);	
		
		// On the first menu load of a lite process, the fullscreen ad is queued for Update once
		// "completed" is "yes".
		if (justLaunched && !isFullVersion)
		{
			justLaunched=false;
			if (PlayerPrefs.GetString("completed")=="yes")		
				bringAd = true;
		} 
	}
	
	/// <summary>
	/// Writes defaults once, guarded by "firstrun". Level 1 starts as the only playable level, and
	/// the install date is stored as DateTime.Now's string. That date is also filled in later if it
	/// is empty.
	/// </summary>
	void InitPlayerPrefs()
	{
		if (PlayerPrefs.GetString("firstrun")!="no")
		{
			ReportClass.FlurryLogEvent("First_Launch");	
			PlayerPrefs.SetString("firstrun","no");
			PlayerPrefs.SetString("sound","on");
			PlayerPrefs.SetString("vibrate","off");
			PlayerPrefs.SetInt("levellocked",2);
			PlayerPrefs.SetString("rated","no");
			PlayerPrefs.SetString("installdate",DateTime.Now.ToString());
			
			PlayerPrefs.SetString("newbonus","no");
			PlayerPrefs.SetString("newstory","no");
			PlayerPrefs.SetInt("storystop",12);				
		}
		
		if (PlayerPrefs.GetString("installdate")==string.Empty)
		{
			PlayerPrefs.SetString("installdate",DateTime.Now.ToString());	
		}
	}
	
	void Update () 
	{
		// Back key: on the main panel it opens the exit popup, anywhere else it returns to main.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if (panelMgr.CurrentPanel.name=="PanelMain") 
				panelMgr.BringIn("PanelPopupExit");
			else
				ButtonMenuMain();
		}
		
		// The ad comes first. When the full version is owned, a pending bringAd is skipped and the
		// next flag in the chain is checked.
		if (bringAd && !isFullVersion)
		{
			panelMgr.BringIn("PanelFullscreenAd");
			bringAd=false;
		}
		else if(bringPlay)
		{
			bringPlay=false;
			ButtonPlay();
		}
		else if (bringBonus)
		{
			ButtonBonus();
			bringBonus=false;
		}
		else if (bringMain)
		{
			ButtonMenuMain();
			bringMain=false;
		}
	}
	
	/// <summary>
	/// Refreshes the badges on every return to main, since ButtonBonus and ButtonStory clear their
	/// flags.
	/// </summary>
	void ButtonMenuMain()
	{
		panelMgr.BringIn("PanelMain");
		if (PlayerPrefs.GetString("newbonus")=="yes")
		{
			newSprite.PlayAnim(0);
		}
		else
		{
			newSprite.gameObject.SetActive(false);
		}
		if (PlayerPrefs.GetString("newstory")=="yes")
		{
			newSprite2.PlayAnim(0);
		}
		else
		{
			newSprite2.gameObject.SetActive(false);
		}
		
	}
	
	void ButtonMoreGarfield()
	{		
		ReportClass.FlurryLogEvent("ButtonMoreGarfield_pressed");
		Application.OpenURL("market://search?q=pub:Northwind Studio");		
	}
	
	void ButtonBuyFull()
	{		
		ReportClass.FlurryLogEvent("ButtonBuyFullMainMenu_pressed");
		panelMgr.BringIn("PanelMain");
		// A successful purchase only stores the pref; the full version takes effect when Awake
		// next runs.
		if (isBillingSupported) GoogleIAB.purchaseProduct("com.galrelix.google.garfieldescapelite.unlockalllevels");
	}

	void ButtonFullscreenAdClose()
	{
		ReportClass.FlurryLogEvent("ButtonBuyFullCloseAd_pressed");
		panelMgr.BringIn("PanelMain");
		
	}
	
	/// <summary>
	/// Brings in and dismisses each subpanel in turn, then shows selBonusPanel and sets the tab
	/// states to match. It also clears the "new bonus" flag so the badge hides on the next return
	/// to main.
	/// </summary>
	void ButtonBonus()
	{
		ReportClass.FlurryLogEvent("ButtonBonus_pressed");
		panelMgr.BringIn("PanelBonus");

		bonusPanelMgr.Dismiss();
		bonusPanelMgr.BringIn("SubPanelWallpapers");
		
		bonusPanelMgr.Dismiss();
		bonusPanelMgr.BringIn("SubPanelAchieve");
		
		bonusPanelMgr.Dismiss();
		bonusPanelMgr.BringIn("SubPanelCollectibles");
		
		bonusPanelMgr.Dismiss();
		
		bonusPanelMgr.BringIn(selBonusPanel);
		
		if (selBonusPanel=="SubPanelAchieve")
		{
			tab[0].SetState(1);
			tab[1].SetState(0);
			tab[2].SetState(1);
		}

		if (selBonusPanel=="SubPanelWallpapers")
		{
			ButtonWallpapers();
			tab[0].SetState(1);
			tab[1].SetState(1);
			tab[2].SetState(0);
		}

		if (selBonusPanel=="SubPanelCollectibles")
		{
			tab[0].SetState(0);
			tab[1].SetState(1);
			tab[2].SetState(1);
		}
		
		selBonusPanel="SubPanelCollectibles";
		
		PlayerPrefs.SetString("newbonus","no");
	}
	
	/// <summary>
	/// Thresholds 2, 6, 10, 14, 16 and 17 each open one more wallpaper; for example, lockedLevel 7
	/// clears the covers dark1 and dark2.
	/// </summary>
	void ButtonWallpapers()
	{
		if (lockedLevel>2)
			dark1.GetComponent<PackedSprite>().Color = new Color(0,0,0,0);
		if (lockedLevel>6)
			dark2.GetComponent<PackedSprite>().Color = new Color(0,0,0,0);
		if (lockedLevel>10)
			dark3.GetComponent<PackedSprite>().Color = new Color(0,0,0,0);
		if (lockedLevel>14)
			dark4.GetComponent<PackedSprite>().Color = new Color(0,0,0,0);
		if (lockedLevel>16)
			dark5.GetComponent<PackedSprite>().Color = new Color(0,0,0,0);
		if (lockedLevel>17)
			dark6.GetComponent<PackedSprite>().Color = new Color(0,0,0,0);
	}
	
	void ButtonPlay()
	{
		ReportClass.FlurryLogEvent("ButtonPlay_pressed");
		panelMgr.BringIn("PanelLevelSelect");
		scaleObj.transform.localScale=new Vector3(1,screenScale,screenScale);
		
		// Cancelling first keeps repeated Play presses from stacking several blink timers, which
		// would flip the scale more than once per period.
		CancelInvoke("BlinkCurrentLevel");
		InvokeRepeating("BlinkCurrentLevel", 0f, 0.6f);	
	}
	
	void ButtonStory()
	{
		panelMgr.BringIn("PanelPopupLoading");
		ReportClass.FlurryLogEvent("ButtonStory_pressed");
		levelName = "Scene_00_Main";
		// Keeps the menu music position in mainAudioPos before the story scene loads.
		mainAudioPos=audio.time;
		PlayerPrefs.SetString("newstory","no");
		PlayerPrefs.SetInt("storystart",0);
		
		// The story segment grows with progress; for example, lockedLevel 11 fails >16 and >13 but
		// passes >9, so storyend is 19.
		if (lockedLevel>16)
		{
			PlayerPrefs.SetInt("storyend",32);	
		}
		else if (lockedLevel>13)
		{
			PlayerPrefs.SetInt("storyend",24);	
		}
		else if (lockedLevel>9)
		{
			PlayerPrefs.SetInt("storyend",19);	
		}
		else if (lockedLevel>5)
		{
			PlayerPrefs.SetInt("storyend",14);	
		}
		else
		{
			PlayerPrefs.SetInt("storyend",8);	
		}
		Application.LoadLevel("Scene_00_Story");
	}
	
	void ButtonHeyZap()
	{
	}
	
	void ButtonPrivacyPolicy()
	{
		Application.OpenURL("http://northwindstudio.example/privacy-policy-android/");
	}
	
	/// <summary>
	/// The Bonus methods below each put one collectible's description in the shared label; this
	/// clears it.
	/// </summary>
	void ButtonTabCollectibles()
	{
		labelCollectibles.Text = string.Empty;
	}
	
	void BonusLamp()
	{
		labelCollectibles.Text = "A simple table lamp\nLevel 2";		
	}
	
	void BonusVase()
	{
		labelCollectibles.Text = "A decorative ceramic vase\nLevel 3";		
	}
	
	void BonusPortrait()
	{
		labelCollectibles.Text = "A framed picture of Garfield\nLevel 4";				
	}
	
	void BonusCookiejar()
	{
		labelCollectibles.Text = "Garfield couldn't keep his paws off this jar of yummy cookies\nLevel 6";		
	}
	
	void BonusOvenmitts()
	{
		labelCollectibles.Text = "Neat kitchen item that protects you from hot pots and pans\nLevel 7";	
	}
	
	void BonusLasagna()
	{
		labelCollectibles.Text = "Garfield's favorite dish\nLevel 8";	
	}
	
	void BonusClock()
	{
		labelCollectibles.Text = "The loud alarm clock that spoils Garfield's nap\nLevel 10";
	}
	
	void BonusSocks()
	{
		labelCollectibles.Text = "Jon's multi-colored socks fresh from the drawer\nLevel 11";
	}
	
	void BonusTeddybear()
	{
		labelCollectibles.Text = "A cute teddy bear, but nothing compared to Pooky\nLevel 12";
	}
	
	void BonusFlowerpot()
	{
		labelCollectibles.Text = "One of Jon's flower pots from the garden\nLevel 13";
	}
	
	void BonusLarva()
	{
		labelCollectibles.Text = "A young garden bug\nLevel 14";
	}
	
	void BonusBird()
	{
		labelCollectibles.Text = "Garfield loves to chase these feathered critters in the backyard\nLevel 15";
	}
	
	
	/// <summary>
	/// The only level with no unlock check.
	/// </summary>
	void Level1()
	{
		levelName="Scene_Level_1";
		levelNumber = 1;
		Loading();
	}
	
	void Level2()
	{
		levelName="Scene_Level_2";
		levelNumber = 2;
		// Levels 2 to 15 all use the same rule: the button works only while lockedLevel is greater
		// than the level number.
		if (lockedLevel > levelNumber) Loading();
	}
	
	void Level3()
	{
		levelName="Scene_Level_3";
		levelNumber = 3;
		if (lockedLevel > levelNumber)	Loading();
	}	
	
	void Level4()
	{
		levelName="Scene_Level_4";
		levelNumber = 4;
		if (lockedLevel > levelNumber)	Loading();
	}	

	void Level5()
	{
		levelName="Scene_Level_5";
		levelNumber = 5;
		if (lockedLevel > levelNumber) Loading();
	}
	
	void Level6()
	{
		levelName="Scene_Level_6";
		levelNumber = 6;
		if (lockedLevel > levelNumber) Loading();
	}
	
	void Level7()
	{
		levelName="Scene_Level_7";
		levelNumber = 7;
		if (lockedLevel > levelNumber) Loading();
	}
	
	void Level8()
	{
		levelName="Scene_Level_8";
		levelNumber = 8;
		if (lockedLevel > levelNumber) Loading();
	}
	
	void Level9()
	{
		levelName="Scene_Level_9";
		levelNumber = 9;
		if (lockedLevel > levelNumber) Loading();
	}
	
	void Level10()
	{
		levelName="Scene_Level_10";
		levelNumber = 10;
		if (lockedLevel > levelNumber) Loading();
	}
	
	void Level11()
	{
		levelName="Scene_Level_11";
		levelNumber = 11;
		if (lockedLevel > levelNumber) Loading();
	}
	
	void Level12()
	{
		levelName="Scene_Level_12";
		levelNumber = 12;
		if (lockedLevel > levelNumber) Loading();
	}
	
	void Level13()
	{
		levelName="Scene_Level_13";
		levelNumber = 13;
		if (lockedLevel > levelNumber) Loading();
	}
	
	void Level14()
	{
		levelName="Scene_Level_14";
		levelNumber = 14;
		if (lockedLevel > levelNumber) Loading();
	}
	
	void Level15()
	{
		levelName="Scene_Level_15";
		levelNumber = 15;
		if (lockedLevel > levelNumber) Loading();
	}
	
	void Level16()
	{
		levelName="Scene_Level_16";
		levelNumber = 16;
		// Depends on the collectibles pref set in Awake, not on lockedLevel.
		if (PlayerPrefs.GetString("bonuslevel")=="yes") Loading();
	}
	
	void LevelEndlessEasy()
	{
		levelName="Scene_Level_Endless_Easy";	// Level 17
		levelNumber = 17;
		if (lockedLevel > 9) Loading();
	}
	
	void LevelEndlessHard()
	{
		levelName="Scene_Level_Endless_Hard";	// Level 18
		levelNumber = 18;
		
		if (lockedLevel>13) Loading();			
	}
	
	
	/// <summary>
	/// Loads the level chosen by levelName and levelNumber unless CheckCracked is true, which
	/// matters only from level 6 on. bringPlay is set first so the menu opens level select when it
	/// is loaded again.
	/// </summary>
	void Loading()	//load
	{
		ReportClass.FlurryLogEvent("ButtonLevel"+levelNumber+"_pressed");
		
		if (!CheckCracked() || levelNumber<6)
		{
			bringPlay = true;
			panelMgr.BringIn("PanelPopupLoading");
			// While only level 1 is playable (lockedLevel 2), the story scene with segment 0 to 8
			// is loaded instead of the level, and level 1 is recorded as the choice.
			if (lockedLevel == 2)
			{
				levelName="Scene_Level_1";
				levelNumber = 1;
				PlayerPrefs.SetInt("storystart",0);
				PlayerPrefs.SetInt("storyend",8);
				Application.LoadLevel("Scene_00_Story");
			}
			else Application.LoadLevel(levelName);
		}
		else
		{
			panelMgr.BringIn("PanelPopupCracked");
			ReportClass.FlurryLogEvent("CrackedPopupShowed");				
		}
	}

	/// <summary>
	/// StateName is read after the toggle has changed, and the stored string is what Awake uses on
	/// the next menu load.
	/// </summary>
	void ButtonSound()
 	{ 
		if (soundButton.StateName=="Off")  
		{	 
			AudioListener.volume = 0.0f;
			PlayerPrefs.SetString("sound","off");
		}
		else
		{
			AudioListener.volume = 1.0f;
			PlayerPrefs.SetString("sound","on");
		
		}
	} 

	/// <summary>
	/// Only saves the setting; this script does not read it again except to set the toggle in
	/// Awake.
	/// </summary>
	void ButtonVibrate()
 	{ 
		if (vibrateButton.StateName=="Off")  
		{	 
			PlayerPrefs.SetString("vibrate","off");
		}
		else
		{
			PlayerPrefs.SetString("vibrate","on");
		
		}
	} 
	
	void ButtonExitYes()
	{
		// Ends the process at once instead of going through a normal application quit.
		System.Diagnostics.Process.GetCurrentProcess().Kill();	
	}
	
	void ButtonExitNo()
	{
		ButtonMenuMain();
	}

	
	void ButtonBarButton()
	{
		Vector3 move = new Vector3(0,-13,0);
		
		if (buttonsOut) buttonsOut=false; else { move=new Vector3(0,13,0); buttonsOut=true;}
	}
	
	/// <summary>
	/// obj.Index starts at 0 while achieveTexts is read from 1; the first list item shows
	/// achieveTexts[1].
	/// </summary>
	void ScrollListSnappedDelegate( IUIListObject obj )
	{
		achieveDescription.Text = LevelsClass.achieveTexts[obj.Index+1];
    }
	
	
	/// <summary>
	/// Press shrinks a button to 0.9; release, release outside or drag puts it back to 1, so a drag
	/// that starts on a button does not leave it shrunk.
	/// </summary>
	void ButtonInputDelegate( ref POINTER_INFO ptr )
	{
		// Reduce size of GameObject when input has begun
		if( ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS )
		{
			ptr.targetObj.transform.localScale = new Vector3( 0.9f, 0.9f, 0.9f );
		}
 
		// Increase size of GameObject when input has ended
		if( ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OUTSIDE )
		{
			ptr.targetObj.transform.localScale = new Vector3( 1, 1, 1);
		}
		if ( ptr.evt == POINTER_INFO.INPUT_EVENT.DRAG )
		{
			ptr.targetObj.transform.localScale = new Vector3( 1, 1, 1);
		}
	}
	
	/// <summary>
	/// Toggles between 1 and 1.15 on each call, so every 0.6 s; comparing against 1.01 rather than
	/// exactly 1 makes the float test stable.
	/// </summary>
	void BlinkCurrentLevel()
	{
		if (currentLevelButton!=null)
		if (currentLevelButton.transform.localScale.x>1.01f)
		{
			currentLevelButton.transform.localScale = new Vector3(1,1,1);
		} else {
			currentLevelButton.transform.localScale = new Vector3(1.15f,1.15f,1);
		}
	}
	
	/// <summary>
	/// Same pulse as BlinkCurrentLevel but to 1.05, every 0.8 s; playButton is found in Awake and
	/// is not null-checked here.
	/// </summary>
	void BlinkPlayButton()
	{
		if (playButton.transform.localScale.x>1.01f)
		{
			playButton.transform.localScale = new Vector3(1,1,1);
		} else {
			playButton.transform.localScale = new Vector3(1.05f,1.05f,1);
		}
	}
	
	/// <summary>
	/// Returns the isCracked flag; Loading ignores it for levels below 6.
	/// </summary>
	bool CheckCracked()
	{
		if (isCracked) return true;
		else return false;
	}


}
