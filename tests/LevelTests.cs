/*
 * Drives whole levels through a scripted player and checks the state that results: animation
 * clips, static fields on the controller and in-game classes, object positions, saved PlayerPrefs,
 * and the tagged log lines that Run returns. Each test starts with PlayLevel, then alternates Run
 * commands with assertions. Those commands step frames, hold or release keys, and fire trigger
 * enters and exits between a named body bone and a named object. The expected values depend on the
 * exact order and frame counts of the commands. Anim and PlayerZ look objects up again on every
 * call, so they read the state after the latest Run.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
	private static Animation Anim()
	{
		return Get<Animation>("Character");
	}

	private static float PlayerZ()
	{
		return Find("Player").transform.position.z;
	}

	[Fact]
	public void KeysPickActionsAndSpeedRamps()
	{
		PlayLevel(7);
		Run("frames 70");
		// After 70 frames playerSpeed must read 3.5; the third argument compares to three decimal
		// places.
		Assert.Equal(3.5f, GarfieldController.playerSpeed, 3);
		Assert.True(Anim().IsPlaying("run"));
		// The offset x on material 1 of polymsh is 0.5 while running and 0 while jumping, so the
		// texture offset follows the current action.
		Assert.Equal(0.5f, Find("polymsh").renderer.materials[1].mainTextureOffset.x);
		Assert.Contains("[sound] jump", Run("hold up", "frames 2"));
		Assert.True(Anim().IsPlaying("jump"));
		Assert.Equal(0f, Find("polymsh").renderer.materials[1].mainTextureOffset.x);
		// Releasing the key and waiting 55 frames lets each action finish and fall back to run
		// before the next key is tried.
		Run("release up", "frames 55");
		Assert.True(Anim().IsPlaying("run"));
		Assert.Contains("[sound] slide", Run("hold down", "frames 2"));
		Assert.True(Anim().IsPlaying("slide"));
		Run("release down", "frames 55", "hold right", "frames 2");
		Assert.True(Anim().IsPlaying("dive"));
		Run("release right", "frames 55", "hold a", "frames 2");
		Assert.True(Anim().IsPlaying("swing"));
		// No clip is asserted while left is held. Run is expected again ten frames after it is
		// released.
		Run("release a", "frames 5", "hold left", "frames 5", "release left", "frames 10");
		Assert.True(Anim().IsPlaying("run"));
		Assert.Contains("[sound] stairs_down", Run("hold z", "frames 2", "release z"));
		Assert.True(Anim().IsPlaying("tube_down"));
		Run("frames 8");
		Assert.True(Anim().IsPlaying("run"));
		// Over 50 frames at speed 3.5 the player should gain 3.5 units of z, compared to one
		// decimal. This matches the 50 frames per second that the FPS label reports below.
		float z = PlayerZ();
		Run("frames 50");
		Assert.Equal(z + 3.5f, PlayerZ(), 1);
	}

	[Fact]
	public void ChainingWaitsForEachThreshold()
	{
		PlayLevel(7);
		// Down is held one frame after up is released, while the jump is still playing. Jump still
		// shows 30 frames later, and slide only appears after 12 more, so a queued action waits
		// for the current one to end.
		Run("frames 5", "hold up", "frames 1", "release up", "hold down", "frames 30");
		Assert.True(Anim().IsPlaying("jump"));
		Run("frames 12");
		Assert.True(Anim().IsPlaying("slide"));
		// With up held, the jump passes 85% of its length by frame 45, and five frames later its
		// normalizedTime has started over below 0.1.
		Run("release down", "frames 60", "hold up", "frames 45");
		Assert.True(Anim()["jump"].normalizedTime > 0.85f);
		Run("frames 5");
		Assert.True(Anim()["jump"].normalizedTime < 0.1f);
		// A is tapped one frame into the dive and takes effect only 8 frames later, when swing
		// replaces dive.
		Run("release up", "frames 60", "hold right", "frames 1", "release right", "frames 10", "hold a", "frames 1");
		Assert.True(Anim().IsPlaying("dive"));
		Run("frames 8");
		Assert.True(Anim().IsPlaying("swing"));
	}

	[Fact]
	public void StairsTakeTheTubeDownAndUp()
	{
		PlayLevel(7);
		// Only the waist bone entering Stairs_Button_Area arms the stairs. Holding z then moves
		// the state to waiting, and the neck leaving after z starts tube_down.
		Run("frames 5", "enter skinbone_waist Stairs_Button_Area");
		Assert.Equal("pending", GarfieldController.stairsState);
		Run("hold z", "frames 1");
		Assert.Equal("waiting", GarfieldController.stairsState);
		Run("release z", "exit skinbone_neck Stairs_Button_Area", "frames 1");
		Assert.Equal("pending_down", GarfieldController.stairsState);
		Assert.True(Anim().IsPlaying("tube_down"));
		Transform camera = Find("Main Camera").transform;
		Assert.Equal(-1f, camera.position.x, 3);
		// The drop is traced through the numbers: the player ends at y -2.9 and the camera at y
		// -0.9. The camera sits 2.9 below the y 2 it returns to on the way up, so it moved by the
		// same amount as the player.
		Run("frames 50");
		Assert.Equal("down", GarfieldController.stairsState);
		Assert.Equal(2.5f, Find("Player").transform.position.x);
		Assert.Equal(-2.9f, Find("Player").transform.position.y, 3);
		Assert.Equal(-0.9f, camera.position.y, 3);
		Assert.Contains("[sound] stairs_up", Run("enter skinbone_neck Stairs_End", "frames 1"));
		Assert.Equal("pending_up", GarfieldController.stairsState);
		Assert.Equal(0f, Find("Player").transform.position.x);
		// Reaching Stairs_End must not count as finishing the level.
		Assert.False(InGame.levelComplete);
		Run("frames 50");
		Assert.Equal("up", GarfieldController.stairsState);
		Assert.Equal(2f, camera.position.y, 3);
	}

	[Fact]
	public void StairsAreaLeftWithoutTubeGoesBackUp()
	{
		PlayLevel(7);
		// Leaving with the waist alone keeps the state at pending. Only the neck leaving without a
		// z press resets it to up.
		Run("frames 5", "enter skinbone_neck Stairs_Button_Area", "enter skinbone_waist Stairs_Button_Area", "exit skinbone_waist Stairs_Button_Area");
		Assert.Equal("pending", GarfieldController.stairsState);
		Run("exit skinbone_neck Stairs_Button_Area");
		Assert.Equal("up", GarfieldController.stairsState);
	}

	[Fact]
	public void HitCostsALifeAndRespawnsPastTheObstacle()
	{
		PlayLevel(2);
		Run("frames 5");
		// A first hit drops the lives from three to two, removes SpriteLife3 and hides polymsh16.
		Assert.Contains("[sound] hit1", Run("enter odi_skinbone_belly wall_obstacle"));
		Assert.Equal(2, InGame.playerLives);
		Assert.Null(Find("SpriteLife3"));
		Assert.False(Find("polymsh16").renderer.enabled);
		// A second obstacle touched right after a hit costs no extra life.
		Run("enter odi_skinbone_belly bees_obstacle");
		Assert.Equal(2, InGame.playerLives);
		Run("frames 30");
		// Thirty frames after the hit the player has respawned at z 11.5, past the obstacle, and
		// the appear particles have played once. The renderer is visible again after 150 more
		// frames.
		Assert.Equal(11.5f, PlayerZ(), 3);
		Assert.Equal(1, Get<ParticleSystem>("Particle_Appear").plays);
		Run("frames 150");
		Assert.True(Find("polymsh16").renderer.enabled);
		Assert.True(GarfieldController.executedHit);
		// A later hit respawns the player further on, at z 22.5. The toes touching wall_obstacle
		// right after it leaves the lives at 1.
		Run("enter odi_skinbone_head bees_obstacle");
		Assert.Equal(1, InGame.playerLives);
		Run("frames 30");
		Assert.Equal(22.5f, PlayerZ(), 3);
		Run("enter odi_skinbone_toes_L wall_obstacle");
		Assert.Equal(1, InGame.playerLives);
	}

	[Fact]
	public void LastLifeEndsTheGameWithoutSaving()
	{
		PlayLevel(2);
		// Two hits, each followed by 160 frames, leave one life, so the third hit ends the game.
		for (int i = 0; i < 2; i++)
		{
			Run("enter odi_skinbone_belly wall_obstacle", "frames 160");
		}
		Assert.Contains("[sound] failure", Run("enter odi_skinbone_belly wall_obstacle"));
		Assert.True(InGame.gameOver);
		Assert.False(Get<GarfieldController>("Character").enabled);
		// The menu scene loads between 90 and 110 frames after game over. The level's medal and
		// levellocked are left as they were.
		Assert.DoesNotContain("[scene]", Run("frames 90"));
		Assert.Contains("[scene] Scene_00_Main_Real", Run("frames 20"));
		Assert.Equal("PanelLevelSelect", MainMenu.panelMgr.CurrentPanel.name);
		Assert.Equal(3, PlayerPrefs.GetInt("levellocked"));
		Assert.Equal("", PlayerPrefs.GetString("2"));
	}

	[Fact]
	public void PickupsScoreOnce()
	{
		PlayLevel(7);
		// Pickups only react to the waist bone, so the neck entering Score_50 scores nothing.
		Run("frames 5", "enter skinbone_neck Score_50");
		Assert.Equal(0, InGame.score);
		// The repeated Score_50 enter adds nothing: 50 + 100 = 150.
		Run("enter skinbone_waist Score_50", "enter skinbone_waist Score_50", "enter skinbone_waist Score_100");
		Assert.Equal(150, InGame.score);
		Assert.Equal("150", InGame.scoreText.Text);
		// The score label pops above 1.3 scale within three frames and settles back to 1 within 20
		// more.
		Run("frames 3");
		Assert.True(InGame.scoreText.transform.localScale.x > 1.3f);
		Run("frames 20");
		Assert.Equal(1f, InGame.scoreText.transform.localScale.x, 3);
		// Pending_200 only stages 200 in pendingScore. Collect adds it once, even when entered
		// twice: 150 + 200 = 350.
		Run("enter skinbone_waist Pending_200");
		Assert.Equal(200, InGame.pendingScore);
		Run("enter skinbone_waist Collect", "enter skinbone_waist Collect");
		Assert.Equal(350, InGame.score);
	}

	[Fact]
	public void LevelEventsCollectibleSwingSlowMotionTutorialFloorSteps()
	{
		PlayLevel(3);
		Run("frames 5");
		Assert.Contains("[sound] artifact", Run("enter odi_skinbone_toes_L Artifact"));
		Assert.Equal("VASE", InGame.myText.Text);
		Assert.Equal(Color.yellow.b, InGame.myText.color.b);
		Assert.Null(Find("Artifact"));
		Assert.Equal(1, InGame.gotCollected);
		Run("enter odi_skinbone_head SwingArea");
		Assert.Equal("pending", GarfieldController.swingState);
		Run("exit odi_skinbone_head SwingArea");
		Assert.Equal("none", GarfieldController.swingState);
		Run("enter odi_skinbone_toes_L Slowmo_Start");
		Assert.Equal(0.5f, Time.timeScale);
		Assert.Equal("SLOW MOTION", InGame.myText.Text);
		Run("enter odi_skinbone_belly Slowmo_Stop");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(InGame.slowMo);
		// Tutorial_1_1 blocks all buttons. ShowTut_jump then freezes time and shows the tutorial
		// panel, so a held up key does not move the player.
		Run("enter odi_skinbone_belly Tutorial_1_1");
		Assert.Equal("none", InGame.allowedButton);
		Run("enter odi_skinbone_belly ShowTut_jump");
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("PanelTutorial_1_1", InGame.panelMgr.CurrentPanel.name);
		Assert.NotNull(Find("ButtonGlow1"));
		float z = PlayerZ();
		Run("hold up", "frames 10");
		Assert.Equal(z, PlayerZ());
		// Resume restores the time scale and buttons, removes the glow, and lets the held jump
		// carry the player forward.
		Run("tap ButtonResume", "frames 2");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal("all", InGame.allowedButton);
		Assert.Null(Find("ButtonGlow1"));
		Assert.True(PlayerZ() > z);
		// A second ShowTut_jump does not pause again.
		Run("release up", "enter odi_skinbone_belly ShowTut_jump");
		Assert.Equal(1f, Time.timeScale);
		// MoveFloorCollider puts the floor collider at z 100. Touches with toes_L log step_left
		// and touches with fingers_L log step_right.
		Run("enter odi_skinbone_belly MoveFloorCollider");
		Assert.Equal(100f, Find("_LevelFloor_Collider").transform.position.z);
		Assert.Contains("[sound] step_left", Run("enter odi_skinbone_toes_L _LevelFloor_Collider"));
		Assert.Contains("[sound] step_right", Run("enter odi_skinbone_fingers_L _LevelFloor_Collider"));
	}

	[Fact]
	public void LevelEndSlowsToAStopAndSaves()
	{
		PlayLevel(3);
		Run("frames 80", "enter odi_skinbone_toes_L Artifact");
		Assert.Contains("[sound] success", Run("enter odi_skinbone_belly Level_End"));
		Assert.True(InGame.levelComplete);
		Run("frames 40");
		// Forty frames after Level_End the speed has fallen below 2.5.
		Assert.True(GarfieldController.playerSpeed < 2.5f);
		// levellocked is 4 straight after the level ends and 5 once the menu has loaded, together
		// with the medal, bonus, wallpaper and newbonus keys.
		Assert.Equal(4, PlayerPrefs.GetInt("levellocked"));
		string output = Run("frames 60");
		Assert.Contains("[scene] Scene_00_Main_Real", output);
		Assert.Contains("[panel] PanelManager: PanelLevelSelect", output);
		Assert.Equal(5, PlayerPrefs.GetInt("levellocked"));
		Assert.Equal("gold", PlayerPrefs.GetString("3"));
		Assert.Equal("found", PlayerPrefs.GetString("bonus3"));
		Assert.Equal("yes", PlayerPrefs.GetString("newbonus"));
		Assert.Equal("yes", PlayerPrefs.GetString("wp3"));
		Assert.Equal("4", Get<UIButton>("ButtonLevel4").Text);
	}

	[Theory]
	[InlineData(1, 0, "3", "", "3", "gold", "no", "")]
	[InlineData(3, 2, "4", "", "5", "bronze", "no", "")]
	[InlineData(5, 1, "6", "", "6", "silver", "no", "yes")]
	[InlineData(4, 0, "5", "", "6", "gold", "yes", "")]
	[InlineData(7, 2, "8", "gold", "9", "gold", "no", "yes")]
	[InlineData(8, 0, "9", "silver", "10", "gold", "yes", "yes")]
	public void ProgressRules(int level, int hits, string locked, string medal, string newLocked, string newMedal, string newStory, string completed)
	{
		// The extra arguments are pref key and value pairs: levellocked, this level's medal key
		// and newstory.
		PlayLevel(level, "levellocked", locked, level.ToString(), medal, "newstory", "no");
		// Levels up to 5 are driven through the odi_ bone names, and later levels through
		// skinbone_waist.
		string part = level <= 5 ? "odi_skinbone_belly" : "skinbone_waist";
		for (int i = 0; i < hits; i++)
		{
			Run("enter " + part + " wall_obstacle", "frames 160");
		}
		// The rows trace the rules. Hits of 0, 1 and 2 give gold, silver and bronze. Level 7's
		// existing gold survives two hits, and level 8's silver becomes gold. levellocked goes
		// from 4 to 5 for level 3 and from 9 to 10 for level 8, but stays 6 for level 5 and 3 for
		// level 1.
		Run("enter " + part + " Level_End", "frames 100");
		Assert.Equal(newLocked, PlayerPrefs.GetString("levellocked"));
		Assert.Equal(newMedal, PlayerPrefs.GetString(level.ToString()));
		Assert.Equal(newStory, PlayerPrefs.GetString("newstory"));
		Assert.Equal(completed, PlayerPrefs.GetString("completed"));
		// No artifact is touched, so the bonus key stays empty.
		Assert.Equal("", PlayerPrefs.GetString("bonus" + level));
	}

	private static List<GameObject> Spawned()
	{
		// Instantiate appends "(Clone)" to copies, so this keeps only spawned objects that carry
		// ObstPrefs.
		return Engine.Objects().FindAll(obj => obj.name.EndsWith("(Clone)") && obj.GetComponent<ObstPrefs>() != null);
	}

	[Fact]
	public void EndlessLevelSpawnsAheadAndLeapfrogsBackgrounds()
	{
		PlayLevel(17);
		Assert.Null(Find("Level_End"));
		Run("frames 3");
		List<GameObject> spawned = Spawned();
		Assert.NotEmpty(spawned);
		// The first spawned obstacle is placed at z 17.
		Assert.Equal(17f, spawned[0].transform.position.z);
		// Moving the player to z 45 puts LevelBackground1 at 48, and moving it to 69 puts
		// LevelBackground2 at 72. Each is 3 past the player here.
		Find("Player").transform.position = new Vector3(0f, 0f, 45f);
		Run("frames 1");
		Assert.Equal(48f, Find("LevelBackground1").transform.position.z);
		Find("Player").transform.position = new Vector3(0f, 0f, 69f);
		Run("frames 1");
		Assert.Equal(72f, Find("LevelBackground2").transform.position.z);
	}

	[Theory]
	[InlineData(17, 0.1f)]
	[InlineData(18, 0f)]
	public void EndlessPaddingFloorAndNoLongRepeats(int level, float floor)
	{
		PlayLevel(level);
		// Jumping the player far ahead makes 300 frames of spawning yield at least 300 obstacles.
		Find("Player").transform.position = new Vector3(0f, 0f, 100000f);
		Run("frames 300");
		LevelRandom random = Get<LevelRandom>("LevelRandom");
		// obstaclePadding is private, so it is read through reflection. It must have settled to
		// 0.1 on level 17 and 0 on level 18.
		Assert.Equal(floor, (float)typeof(LevelRandom).GetField("obstaclePadding", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(random), 3);
		List<GameObject> spawned = Spawned();
		Assert.True(spawned.Count >= 300);
		// In list order no name appears three times in a row, and z strictly increases.
		for (int i = 2; i < spawned.Count; i++)
		{
			Assert.False(spawned[i].name == spawned[i - 1].name && spawned[i].name == spawned[i - 2].name, "three in a row at " + i);
			Assert.True(spawned[i].transform.position.z > spawned[i - 1].transform.position.z);
		}
	}

	[Fact]
	public void HelpersFollowAndFix()
	{
		PlayLevel(7);
		Transform shadow = Find("Blob Shadow Projector").transform;
		// Only x is set, so w starts at 0. After 30 frames w reads 1 again.
		shadow.rotation = new Quaternion { x = 1f };
		Run("frames 30");
		Assert.Equal(1f, shadow.rotation.w);
		// The camera trails the player by 5 units of z.
		Assert.Equal(PlayerZ() - 5f, Find("Main Camera").transform.position.z, 3);
		Assert.Equal(0.5f, Find("Floor").renderer.material.mainTexture.mipMapBias);
		Assert.Equal("FPS: 50", Get<SpriteText>("Label_FPS").Text);
		// Raising Hip to local y 1.5 puts Player Light at world y 5 one frame later.
		Find("Hip").transform.localPosition = new Vector3(0f, 1.5f, 0f);
		Run("frames 1");
		Assert.Equal(5f, Find("Player Light").transform.position.y, 3);
		float fly = Get<Animation>("Swarm")["fly"].normalizedTime;
		Assert.InRange(fly, 0f, 1f);
	}
}
