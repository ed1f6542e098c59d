/*
 * Covers the main menu, its panels and the saved progress that shapes them. Each test starts from
 * the boot scene, optionally after seeding PlayerPrefs through Progress with key and value pairs,
 * and then taps buttons, presses keys and steps frames with Run. Assertions read the current
 * panel's name, which buttons exist, material names, prefs and the tagged lines in the text that
 * Start and Run return. Several tests call Start again to show that values written in one session
 * are read back in the next.
 */
using System;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	private static string Panel()
	{
		return MainMenu.panelMgr.CurrentPanel.name;
	}

	[Fact]
	public void BootScenesForwardToMenuAndStory()
	{
		// Replace drops carriage returns so the newline between the two scene lines matches on any
		// line ending.
		Assert.Contains("[scene] Scene_00_Main\n[scene] Scene_00_Main_Real", Start().Replace("\r", ""));
		Assert.NotNull(Find("MainMenu"));
		string output = Run("tap ButtonStory", "frames 1");
		Assert.Contains("[scene] Scene_00_Story\n[scene] Scene_00_Story_Real", output.Replace("\r", ""));
		Assert.NotNull(Find("Intro"));
	}

	[Fact]
	public void FirstRunSetsPrefsAndLocksAllButLevelOne()
	{
		string output = Start() + Run("frames 1");
		Assert.Contains("[analytics] First_Launch", output);
		Assert.Equal("on", PlayerPrefs.GetString("sound"));
		Assert.Equal("off", PlayerPrefs.GetString("vibrate"));
		// On first launch levellocked is 2, which leaves only level 1 playable. ButtonLocked4 is
		// present, while ButtonLocked5, ButtonLevel6 and the endless button are gone.
		Assert.Equal(2, PlayerPrefs.GetInt("levellocked"));
		Assert.Equal("1", Get<UIButton>("ButtonLevel1").Text);
		Assert.Equal("paw_brown", Find("ButtonLevel1").renderer.material.name);
		Assert.Null(Find("ButtonLevel2"));
		Assert.NotNull(Find("ButtonLocked4"));
		Assert.Null(Find("ButtonLocked5"));
		Assert.Null(Find("ButtonLevel6"));
		Assert.Null(Find("ButtonEndlessEasy"));
		Assert.Equal("black", Find("bonus2_mesh").renderer.material.name);
		Assert.False(Find("SpriteNew2") != null);
		// The Play button starts at 1.05 scale and settles at 1 within 40 frames.
		Assert.Equal(1.05f, Find("Button_Main_Play").transform.localScale.x, 3);
		Run("frames 40");
		Assert.Equal(1f, Find("Button_Main_Play").transform.localScale.x, 3);
	}

	[Fact]
	public void ReturningPlayerSeesProgress()
	{
		// The install date 3.5 days back is what makes the return_3rd_day analytics event fire.
		Progress("levellocked", "4", "1", "gold", "2", "silver", "bonus2", "found", "newbonus", "yes", "wp1", "yes", "completed", "yes",
			"installdate", DateTime.Now.AddDays(-3.5).ToString());
		string output = Start() + Run("frames 1");
		// The gold and silver medals show as paw materials. With levellocked 4, level 3 is
		// playable and its locked button is gone.
		Assert.Equal("paw_gold", Find("ButtonLevel1").renderer.material.name);
		Assert.Equal("paw_silver", Find("ButtonLevel2").renderer.material.name);
		Assert.Equal("Level3", Get<UIButton>("ButtonLevel3").methodToInvoke);
		Assert.Null(Find("ButtonLocked3"));
		// bonus2 found shows the lamp material, while bonus3 stays black.
		Assert.Equal("lamp", Find("bonus2_mesh").renderer.material.name);
		Assert.Equal("black", Find("bonus3_mesh").renderer.material.name);
		Assert.Equal(0, Get<PackedSprite>("SpriteNew").playingAnim);
		Assert.Contains("[analytics] action return_3rd_day", output);
		// A pref of wp1 set to yes writes the level 1 wallpaper to the gallery and the file must
		// exist.
		Assert.Contains("[gallery] GarfieldLevel1 /mnt/sdcard/garfieldWallpapers/garfield_wp1.png", output);
		Assert.True(System.IO.File.Exists("/mnt/sdcard/garfieldWallpapers/garfield_wp1.png"));
		// This returning player first sees the fullscreen ad panel, and closing it leads to
		// PanelMain.
		Assert.Equal("PanelFullscreenAd", Panel());
		Assert.Contains("[panel] PanelManager: PanelMain", Run("tap ButtonFullscreenAdClose"));
	}

	[Fact]
	public void NavigationBetweenPanels()
	{
		Start();
		Run("tap Button_Main_Play");
		Assert.Equal("PanelLevelSelect", Panel());
		// Level buttons show at 1.15 scale on entering level select.
		Assert.Equal(1.15f, Find("ButtonLevel1").transform.localScale.x, 3);
		// Escape backs out one panel at a time, and from PanelMain it opens the exit popup.
		Run("press escape");
		Assert.Equal("PanelMain", Panel());
		Run("press escape");
		Assert.Equal("PanelPopupExit", Panel());
		Run("tap ButtonExitNo");
		Assert.Equal("PanelMain", Panel());
		Run("tap ButtonBonus");
		Assert.Equal("PanelBonus", Panel());
		Assert.Equal("SubPanelCollectibles", MainMenu.bonusPanelMgr.CurrentPanel.name);
		// The selected tab has state 0 and the unselected one has state 1.
		Assert.Equal(0, Get<UIPanelTab>("PanelTab_Collectibles").state);
		Assert.Equal(1, Get<UIPanelTab>("PanelTab_Wallpapers").state);
		Run("tap PanelTab_Achievements");
		Assert.Equal("SubPanelAchieve", MainMenu.bonusPanelMgr.CurrentPanel.name);
		Run("tap ButtonMenuMain");
		Assert.Equal("PanelMain", Panel());
		Assert.Contains("[url] market://", Run("tap ButtonMoreGarfield"));
		Assert.Contains("[url] http://", Run("tap ButtonPrivacyPolicy"));
		// Tapping this button resets its scale to 1.
		Find("ButtonHeyZap").transform.localScale = new Vector3(2f, 2f, 2f);
		Run("tap ButtonHeyZap");
		Assert.Equal(1f, Find("ButtonHeyZap").transform.localScale.x);
	}

	[Fact]
	public void SoundAndVibrateTogglesPersist()
	{
		Start();
		// Each tap flips its pref, and sound off sets the listener volume to 0.
		Run("tap Button_Main_Sound", "tap Button_Main_Vibrate");
		Assert.Equal(0f, AudioListener.volume);
		Assert.Equal("off", PlayerPrefs.GetString("sound"));
		Assert.Equal("on", PlayerPrefs.GetString("vibrate"));
		// After a restart both toggle names and the volume come back from the saved prefs.
		Start();
		Assert.Equal("Off", Get<UIStateToggleBtn>("Button_Main_Sound").StateName);
		Assert.Equal("On", Get<UIStateToggleBtn>("Button_Main_Vibrate").StateName);
		Assert.Equal(0f, AudioListener.volume);
		// Level 1 goes through the story, so escape skips to the level, where a hit logs a
		// vibration.
		Run("tap Button_Main_Play", "tap ButtonLevel1", "frames 2", "press escape");
		Assert.True(InGame.vibrate);
		Assert.Contains("[vibrate]", Run("enter odi_skinbone_belly wall_obstacle"));
		Start();
		Run("tap Button_Main_Vibrate", "tap Button_Main_Sound");
		Assert.Equal("off", PlayerPrefs.GetString("vibrate"));
		Assert.Equal(1f, AudioListener.volume);
	}

	[Fact]
	public void FirstLevelGoesThroughStoryOthersLoadDirectly()
	{
		Start();
		// Level 1 shows the loading popup and then the story up to page 8. Escape from there loads
		// Scene_Level_1.
		string output = Run("tap Button_Main_Play", "tap ButtonLevel1", "frames 1");
		Assert.Contains("[panel] PanelManager: PanelPopupLoading", output);
		Assert.Contains("[scene] Scene_00_Story_Real", output);
		Assert.Equal(8, PlayerPrefs.GetInt("storyend"));
		Assert.Contains("[scene] Scene_Level_1", Run("press escape"));

		// With levellocked 4, level 3 loads its scene straight from the button and sets
		// levelNumber to 3.
		Progress("levellocked", "4");
		Start();
		Run("frames 1");
		Assert.Null(Find("ButtonLevel4"));
		Assert.Contains("[scene] Scene_Level_3", Run("tap Button_Main_Play", "tap ButtonLevel3"));
		Assert.Equal(3, MainMenu.levelNumber);
	}

	[Theory]
	[InlineData(6, "ButtonLevel6 ButtonLocked8", "ButtonLocked6 ButtonLocked9 ButtonLevel16 ButtonLocked17 ButtonEndlessEasy ButtonEndlessHard")]
	[InlineData(10, "ButtonLevel9 ButtonLocked10 ButtonLocked12 ButtonEndlessEasy", "ButtonLocked13 ButtonLocked17 ButtonEndlessHard")]
	[InlineData(14, "ButtonLevel13 ButtonLocked14 ButtonLocked16 ButtonEndlessHard", "ButtonLevel16 ButtonLocked18")]
	public void FullVersionLockRules(int locked, string present, string absent)
	{
		// An isFullVersion of 2 marks the full version. Present names are checked right after
		// Start and absent ones only after one frame, once the removals have run.
		Progress("levellocked", locked.ToString(), "isFullVersion", "2");
		Start();
		foreach (string name in present.Split(' '))
		{
			Assert.True(Find(name) != null, name);
		}
		Run("frames 1");
		foreach (string name in absent.Split(' '))
		{
			Assert.True(Find(name) == null, name);
		}
	}

	[Fact]
	public void AllCollectiblesUnlockBonusLevel()
	{
		Progress("levellocked", "17", "isFullVersion", "2");
		// Sets bonus1 to bonus15, which is enough for bonuslevel to become yes and for level 16 to
		// unlock.
		for (int i = 1; i < 16; i++)
		{
			PlayerPrefs.SetString("bonus" + i, "found");
		}
		Start();
		Run("frames 1");
		Assert.Equal("yes", PlayerPrefs.GetString("bonuslevel"));
		Assert.Null(Find("ButtonLocked16"));
		Assert.Equal("16", Get<UIButton>("ButtonLevel16").Text);
		Assert.Contains("[scene] Scene_Level_16", Run("tap Button_Main_Play", "tap ButtonLevel16"));
	}

	[Fact]
	public void BonusPanelDescribesCollectiblesAchievementsAndWallpapers()
	{
		Progress("levellocked", "7", "isFullVersion", "2");
		Start();
		Run("tap ButtonBonus", "tap BonusLamp");
		// A collectible shows its name and level, and switching tabs clears the label.
		Assert.Equal("A simple table lamp\nLevel 2", MainMenu.labelCollectibles.Text);
		Run("tap PanelTab_Collectibles");
		Assert.Equal("", MainMenu.labelCollectibles.Text);
		// The list index is zero-based, so item 4 describes Achievement 5.
		Run("snap ScrollList_Achievements 4");
		Assert.Equal("Achievement 5", Get<SpriteText>("Label_Achieve_Description").Text);
		Run("tap PanelTab_Wallpapers");
		Assert.Equal("SubPanelWallpapers", MainMenu.bonusPanelMgr.CurrentPanel.name);
		// With levellocked 7, wallpapers 1 and 5 are uncovered (alpha 0) and wallpaper 9 stays
		// dark.
		Assert.Equal(0f, Get<PackedSprite>("Dark_Wallpaper_1").Color.a);
		Assert.Equal(0f, Get<PackedSprite>("Dark_Wallpaper_5").Color.a);
		Assert.Equal(1f, Get<PackedSprite>("Dark_Wallpaper_9").Color.a);
	}

	[Fact]
	public void BuyFullStaysLiteWhenUnpaid()
	{
		Progress("levellocked", "10");
		Start();
		// Not through Run: the player reports the button that Awake destroyed as an error.
		Player.Run("tap ButtonEndlessEasy");
		// The endless button is gone in this lite state, so tapping it must leave the menu scene
		// loaded.
		Assert.Equal("Scene_00_Main_Real", Application.loadedLevelName);
		Assert.Contains("unlockalllevels: unpaid", Run("tap Button_Main_BuyFull"));
		Start();
		Assert.False(MainMenu.isFullVersion);
		Assert.NotNull(Find("Button_Main_BuyFull"));
	}

	[Fact]
	public void BuyFullPaidMakesFullOnNextStart()
	{
		Progress("levellocked", "6");
		Start();
		// Paying sets isFullVersion to 2. On the next start the buy button is gone and levellocked
		// moves from 6 to 7.
		GoogleIAB.paid = true;
		Run("tap Button_Main_BuyFull");
		Assert.Equal(2, PlayerPrefs.GetInt("isFullVersion"));
		Start();
		Run("frames 1");
		Assert.True(MainMenu.isFullVersion);
		Assert.Null(Find("Button_Main_BuyFull"));
		Assert.Equal(7, PlayerPrefs.GetInt("levellocked"));
		Assert.Equal("6", Get<UIButton>("ButtonLevel6").Text);
		Assert.NotNull(Find("ButtonLocked7"));
		Assert.Null(Find("ButtonEndlessEasy"));
	}

	[Theory]
	[InlineData(5, 8)]
	[InlineData(6, 14)]
	[InlineData(10, 19)]
	[InlineData(14, 24)]
	[InlineData(17, 32)]
	public void StoryRangeFollowsProgress(int locked, int end)
	{
		// Story end pages by levellocked: 5 gives 8, 6 gives 14, 10 gives 19, 14 gives 24 and 17
		// gives 32. Opening the story clears newstory.
		Progress("levellocked", locked.ToString(), "isFullVersion", "2", "newstory", "yes");
		Start();
		Run("tap ButtonStory", "frames 1");
		Assert.Equal(end, PlayerPrefs.GetInt("storyend"));
		Assert.Equal("no", PlayerPrefs.GetString("newstory"));
	}

	[Fact]
	public void LiteMenuRegistersTheTakeoverListener()
	{
		// The lite menu logs the takeover loading, showing and dismissal, and the full version
		// logs no ads at all.
		string output = Start();
		Assert.Contains("[log] Takeover has finished loading", output);
		Assert.Contains("[ads] takeover", output);
		Assert.Contains("[log] Takeover has been dismissed", output);
		PlayerPrefs.SetInt("isFullVersion", 2);
		Assert.DoesNotContain("[ads]", Start());
	}

	[Fact]
	public void ReportingSendsEventsAndStoresAchievements()
	{
		Start();
		Assert.Contains("[analytics] ButtonBonus_pressed", Run("tap ButtonBonus"));
		// A reported achievement is stored as a yes pref. On the next start this removes
		// Dark_Achieve_7 while Dark_Achieve_8 stays.
		ReportClass.ReportAchievement("achieve_7");
		Assert.Equal("yes", PlayerPrefs.GetString("achieve_7"));
		Start();
		Run("frames 1");
		Assert.Null(Find("Dark_Achieve_7"));
		Assert.NotNull(Find("Dark_Achieve_8"));
	}
}
