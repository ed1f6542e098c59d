// Stand-in for the game's scene files, which are not part of the sources: each scene is built in
// code with only the objects, names, tags, components and fields that the scripts look up.
using UnityEngine;

public static class Scenes
{
	public static bool Build(string scene)
	{
		int level = LevelNumber(scene);
		if (scene == "Scene_00_Main")
		{
			Make("Init", null, 0f).AddComponent<MainInit>();
		}
		else if (scene == "Scene_00_Story")
		{
			Make("Init", null, 0f).AddComponent<StoryInit>();
		}
		else if (scene == "Scene_00_Main_Real")
		{
			Menu();
		}
		else if (scene == "Scene_00_Story_Real")
		{
			Story();
		}
		else if (level >= 1 && level <= 18)
		{
			Level(level);
		}
		else
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// The number of a level scene (the endless ones are 17 and 18), 0 for any other scene.
	/// </summary>
	private static int LevelNumber(string scene)
	{
		string level = scene.StartsWith("Scene_Level_") ? scene.Substring(12) : "";
		int number;
		if (level == "Endless_Easy")
		{
			return 17;
		}
		if (level == "Endless_Hard")
		{
			return 18;
		}
		return int.TryParse(level, out number) ? number : 0;
	}

	private static GameObject Make(string name, GameObject parent, float z)
	{
		GameObject obj = new GameObject(name);
		if (parent != null)
		{
			obj.transform.parent = parent.transform;
		}
		obj.transform.localPosition = new Vector3(0f, 0f, z);
		return obj;
	}

	private static GameObject Panel(string name, GameObject manager)
	{
		GameObject panel = Make(name, manager, 0f);
		panel.AddComponent<UIPanel>();
		return panel;
	}

	private static T Button<T>(string name, GameObject parent, MonoBehaviour script, string method) where T : UIButton, new()
	{
		T button = Make(name, parent, 0f).AddComponent<T>();
		button.scriptWithMethodToInvoke = script;
		button.methodToInvoke = method;
		return button;
	}

	private static Renderer Look(GameObject obj, string material)
	{
		Renderer look = obj.AddComponent<Renderer>();
		// Unity's Material has no constructor without a shader or another material; this bare one
		// carries only a name.
		look.material = new Material { name = material };
		return look;
	}

	private static void Menu()
	{
		GameObject menuObj = Make("MainMenu", null, 0f);
		MainMenu menu = menuObj.AddComponent<MainMenu>();
		menuObj.AddComponent<AudioSource>().Play();
		menu.blackMaterial = new Material { name = "black" };
		Make("Background", null, 0f).tag = "ScaleBG";
		Make("GlowEffect", null, 0f);

		GameObject panels = Make("PanelManager", null, 0f);
		panels.AddComponent<UIPanelManager>();
		GameObject main = Panel("PanelMain", panels);
		GameObject levels = Panel("PanelLevelSelect", panels);
		GameObject bonus = Panel("PanelBonus", panels);
		GameObject exit = Panel("PanelPopupExit", panels);
		Panel("PanelPopupLoading", panels);
		Panel("PanelPopupCracked", panels);
		GameObject ad = Panel("PanelFullscreenAd", panels);

		Button<UIButton>("Button_Main_Play", main, menu, "ButtonPlay");
		Button<UIStateToggleBtn>("Button_Main_Sound", main, menu, "ButtonSound");
		Button<UIStateToggleBtn>("Button_Main_Vibrate", main, menu, "ButtonVibrate");
		Button<UIButton>("Button_Main_BuyFull", main, menu, "ButtonBuyFull");
		foreach (string method in new string[] { "ButtonBonus", "ButtonStory", "ButtonMoreGarfield", "ButtonPrivacyPolicy", "ButtonBarButton", "ButtonHeyZap" })
		{
			Button<UIButton>(method, main, menu, method).gameObject.tag = "ScaleButton";
		}
		Make("SpriteNew", main, 0f).AddComponent<PackedSprite>();
		Make("SpriteNew2", main, 0f).AddComponent<PackedSprite>();
		Button<UIButton>("ButtonExitYes", exit, menu, "ButtonExitYes");
		Button<UIButton>("ButtonExitNo", exit, menu, "ButtonExitNo");
		Button<UIButton>("ButtonFullscreenAdClose", ad, menu, "ButtonFullscreenAdClose");

		// Awake gives each unlocked level button its paw look, number and method.
		Make("ScaleObject", levels, 0f);
		Button<UIButton>("ButtonMenuMain", levels, menu, "ButtonMenuMain");
		for (int i = 1; i <= 18; i++)
		{
			if (i <= 16)
			{
				Look(Button<UIButton>("ButtonLevel" + i, levels, menu, "").gameObject, "level");
			}
			Button<UIButton>("ButtonLocked" + i, levels, menu, "");
			Make("SpriteArrow" + i, levels, 0f);
		}
		Button<UIButton>("ButtonEndlessEasy", levels, menu, "LevelEndlessEasy");
		Button<UIButton>("ButtonEndlessHard", levels, menu, "LevelEndlessHard");
		foreach (string paw in new string[] { "Bronze", "Silver", "Gold", "Brown" })
		{
			Look(Button<UIButton>("ButtonPaw" + paw, levels, menu, "").gameObject, "paw_" + paw.ToLower());
		}

		GameObject subPanels = Make("SubPanelManager", bonus, 0f);
		UIPanelManager subManager = subPanels.AddComponent<UIPanelManager>();
		GameObject collectibles = Panel("SubPanelCollectibles", subPanels);
		GameObject achieve = Panel("SubPanelAchieve", subPanels);
		GameObject wallpapers = Panel("SubPanelWallpapers", subPanels);
		string[] tabs = { "Collectibles", "ButtonTabCollectibles", "Achievements", "", "Wallpapers", "ButtonWallpapers" };
		for (int i = 0; i < 3; i++)
		{
			UIPanelTab tab = Button<UIPanelTab>("PanelTab_" + tabs[i * 2], bonus, menu, tabs[i * 2 + 1]);
			tab.panelManager = subManager;
			tab.panel = new GameObject[] { collectibles, achieve, wallpapers }[i].GetComponent<UIPanel>();
		}

		Make("Label_Collectibles_Info", collectibles, 0f).AddComponent<SpriteText>();
		for (int i = 1; i < LevelsClass.levelCollectibles.Length; i++)
		{
			string item = LevelsClass.levelCollectibles[i];
			if (item != string.Empty)
			{
				Look(Make("bonus" + i + "_mesh", collectibles, 0f), item);
				string method = "Bonus" + char.ToUpper(item[0]) + item.Substring(1);
				Button<UIButton>(method, collectibles, menu, method);
			}
		}
		Make("Label_Achieve_Description", achieve, 0f).AddComponent<SpriteText>();
		GameObject list = Make("ScrollList_Achievements", achieve, 0f);
		list.AddComponent<UIScrollList>();
		for (int i = 1; i <= 24; i++)
		{
			Make("Achieve_" + i, list, 0f).AddComponent<UIListItem>().Index = i - 1;
			Make("Dark_Achieve_" + i, achieve, 0f);
		}
		foreach (int wallpaper in new int[] { 1, 5, 9, 13, 15, 16 })
		{
			Make("Dark_Wallpaper_" + wallpaper, wallpapers, 0f).AddComponent<PackedSprite>().Color = new Color(0f, 0f, 0f, 1f);
		}
	}

	private static void Story()
	{
		GameObject introObj = Make("Intro", null, 0f);
		Intro intro = introObj.AddComponent<Intro>();
		introObj.AddComponent<AudioSource>().Play();
		GameObject panels = Make("UIPanelManager", null, 0f);
		panels.AddComponent<UIPanelManager>();
		// The first page of each chapter, as Intro.GetMainIndex groups them, and the end.
		int[] chapters = { 0, 5, 9, 13, 15, 20, 25, 31, 33 };
		for (int n = 0; n < 8; n++)
		{
			GameObject subManager = Make("UISubPanelManager_" + n, Panel("UIPanel_Story" + n, panels), 0f);
			subManager.AddComponent<UIPanelManager>();
			for (int i = chapters[n]; i < chapters[n + 1]; i++)
			{
				Make("LabelStoryText_" + i, Panel("UISubPanel_" + i, subManager), 0f).AddComponent<SpriteText>();
			}
		}
		Button<UIButton>("UIButton_Right", null, intro, "Right");
		Button<UIButton>("UIButton_Left", null, intro, "Left");
		Button<UIBtnChangePanel>("UIButton_End", null, intro, "Right");
		Make("PopupLoading", null, 0f);
	}

	private static GameObject Trigger(string name, GameObject parent)
	{
		GameObject trigger = Make(name, parent, 0f);
		trigger.AddComponent<Collider>();
		return trigger;
	}

	private static GameObject Obstacle(string name, float z, float width, float padding)
	{
		GameObject obstacle = Make(name, null, z);
		ObstPrefs prefs = obstacle.AddComponent<ObstPrefs>();
		prefs.obstWidth = width;
		prefs.obstPadding = padding;
		return obstacle;
	}

	private static GameObject Prefab(string name, float width, float padding)
	{
		GameObject prefab = Obstacle(name, 0f, width, padding);
		Trigger(name.ToLower() + "_obstacle", prefab);
		Engine.MakePrefab(prefab);
		return prefab;
	}

	/// <summary>
	/// Levels 1 to 5 are Odie's, the others Garfield's; 17 and 18 are the endless levels.
	/// </summary>
	private static void Level(int number)
	{
		bool odie = number <= 5;
		GameObject player = Make("Player", null, 0f);
		GameObject character = Make("Character", player, 0f);
		GarfieldController runner = character.AddComponent<GarfieldController>();
		Animation anim = character.AddComponent<Animation>();
		anim.AddClip("run", 0.8f, true);
		foreach (string clip in new string[] { "jump", "slide", "dive", "swing", "tube_up", "tube_down" })
		{
			anim.AddClip(clip, 1f, false);
		}
		character.AddComponent<AudioSource>();
		runner.jumpClip = new AudioClip { name = "jump" };
		runner.diveClip = new AudioClip { name = "dive" };
		runner.swingClip = new AudioClip { name = "swing" };
		runner.stairsdownClip = new AudioClip { name = "stairs_down" };
		runner.starisupClip = new AudioClip { name = "stairs_up" };
		GameObject hit = Make("Particle_Hit", null, 0f);
		runner.particleHit = hit.AddComponent<ParticleSystem>();
		Engine.MakePrefab(hit);
		GameObject hip = Make("Hip", character, 0f);
		hip.tag = "Hip";
		hip.transform.localPosition = new Vector3(0f, 0.5f, 0f);
		string[] parts = odie ? new string[] { "odi_skinbone_toes_L", "odi_skinbone_fingers_L", "odi_skinbone_belly", "odi_skinbone_head" } : new string[] { "skinbone_null_ball_L", "skinbone_null_ball_R", "skinbone_waist", "skinbone_neck" };
		foreach (string part in parts)
		{
			Make(part, hip, 0f).AddComponent<Collider>().gameObject.AddComponent<Object_Collider>();
		}
		Renderer model = Look(Make(odie ? "polymsh16" : "polymsh", character, 0f), "body");
		if (!odie)
		{
			model.materials = new Material[] { model.material, new Material { name = "face" } };
		}
		foreach (string accessory in new string[] { "Boots", "Coat", "Hat" })
		{
			Look(Make(accessory, character, 0f), accessory).enabled = false;
		}
		Make("Main Camera", player, -5f).AddComponent<CameraMovement>().transform.localPosition = new Vector3(0f, 2f, -5f);
		Make("Player Light", player, 0f).AddComponent<PlayerLightMovement>().transform.localPosition = new Vector3(0f, 4f, 0f);
		GameObject shadow = Make("Blob Shadow Projector", player, 0f);
		shadow.AddComponent<Projector>();
		shadow.AddComponent<LockRotation>();
		Make("AudioSlide", player, 0f).AddComponent<AudioSource>().clip = new AudioClip { name = "slide" };
		Make("Particle_Appear", null, 0f).AddComponent<ParticleSystem>();
		Make("Label_FPS", null, 0f).AddComponent<SpriteText>().gameObject.AddComponent<FPS>();

		GameObject game = Make("InGame", null, 0f);
		InGame inGame = game.AddComponent<InGame>();
		game.AddComponent<AudioSource>().clip = new AudioClip { name = "music" };
		game.audio.Play();
		GameObject panels = Make("PanelManager", null, 0f);
		panels.AddComponent<UIPanelManager>();
		Panel("PanelGame", panels);
		Button<UIButton>("ButtonResume", Panel("PanelTutorial_1_1", panels), inGame, "ButtonResume");
		Make("Label_Score", null, 0f).AddComponent<SpriteText>().gameObject.AddComponent<TweenIngameScore>();
		Make("Label_IngameText", null, 0f).AddComponent<SpriteText>().gameObject.AddComponent<TweenIngameText>();
		Make("Particle_Text", null, 0f).AddComponent<ParticleSystem>();
		for (int i = 1; i <= 5; i++)
		{
			Make("ButtonGlow" + i, null, 0f);
			if (i <= 3)
			{
				Make("SpriteLife" + i, null, 0f);
			}
		}
		GameObject floor = Make("Floor", null, 0f);
		// Unity's Texture2D is constructed with a width and height; this one carries only a name.
		Look(floor, "floor").material.mainTexture = new Texture2D { name = "floor" };
		floor.AddComponent<TextureBias>();

		// One trigger of each kind, under the parents that Object_Collider reads.
		Trigger("wall_obstacle", Obstacle("Wall", 10f, 1f, 1f));
		GameObject swarm = Make("Swarm", Obstacle("Bees", 20f, 2f, 1f), 0f);
		Animation fly = swarm.AddComponent<Animation>();
		fly.AddClip("fly", 0.5f, true);
		fly.Play("fly");
		swarm.AddComponent<MovingObstRandomizer>();
		Trigger("bees_obstacle", swarm);
		Trigger("Score_50", Make("Pickup1", null, 5f));
		Trigger("Score_100", Make("Pickup2", null, 6f));
		GameObject chest = Make("Chest", null, 7f);
		Trigger("Pending_200", chest);
		Trigger("Collect", chest);
		if (LevelsClass.levelCollectibles[number] != string.Empty)
		{
			Trigger("Artifact", Make("Bonus", null, 8f));
		}
		GameObject triggers = Make("Triggers", null, 0f);
		foreach (string name in new string[] { "SwingArea", "Stairs_Button_Area", "Stairs_End", "Slowmo_Start", "Slowmo_Stop", "MoveFloorCollider" })
		{
			Trigger(name, triggers);
		}
		Trigger("ShowTut_jump", Trigger("Tutorial_1_1", triggers));
		Trigger("_LevelFloor_Collider", null);
		if (number <= 16)
		{
			Trigger("Level_End", triggers);
			return;
		}
		LevelRandom random = Make("LevelRandom", null, 0f).AddComponent<LevelRandom>();
		random.commonObstaclePrefabs = new GameObject[] { Prefab("Crate", 1f, 1f), Prefab("Fence", 2f, 1f) };
		random.uncommonObstaclePrefabs = new GameObject[] { Prefab("Log", 3f, 2f) };
		Make("LevelBackground1", null, 0f);
		Make("LevelBackground2", null, 24f);
	}
}
