/*
 * Walks the story scene through its right, left and end buttons and escape. After each step it
 * checks which chapter panel and page sub-panel exist and which scene comes next.
 */
using UnityEngine;
using Xunit;

public class StoryTests : GameTest
{
	private static string StoryPanel()
	{
		return Get<UIPanelManager>("UIPanelManager").CurrentPanel.name;
	}

	[Fact]
	public void PagesForwardBackAndEscapeLeaves()
	{
		Progress("levellocked", "6", "isFullVersion", "2");
		Start();
		Run("tap ButtonStory", "frames 1");
		Assert.Equal(14, PlayerPrefs.GetInt("storyend"));
		Assert.StartsWith("Odie likes", Get<SpriteText>("LabelStoryText_0").Text);
		Assert.Null(Find("UIButton_Left"));
		Assert.Null(Find("UIButton_End"));
		// Five right taps from page 0 reach page 5, the first page of chapter 1.
		Run("tap UIButton_Right", "tap UIButton_Right", "tap UIButton_Right", "tap UIButton_Right", "tap UIButton_Right");
		Assert.Equal("UIPanel_Story1", StoryPanel());
		Assert.NotNull(Find("LabelStoryText_5"));
		Assert.Null(Find("UISubPanel_6"));
		Run("tap UIButton_Left");
		Assert.Equal("UIPanel_Story0", StoryPanel());
		Assert.NotNull(Find("UISubPanel_4"));
		string output = Run("press escape");
		Assert.Contains("[scene] Scene_00_Main", output);
	}

	[Fact]
	public void EveryPageMapsToItsChapterAndTheLastPageEnds()
	{
		Progress("levellocked", "17", "isFullVersion", "2");
		Start();
		Run("tap ButtonStory", "frames 1");
		// Chapter c holds pages chapters[c] to chapters[c+1] minus 1, so chapter 1 is pages 5 to 8
		// and the 33 pages run from 0 to 32.
		int[] chapters = { 0, 5, 9, 13, 15, 20, 25, 31, 33 };
		for (int chapter = 0; chapter < 8; chapter++)
		{
			for (int page = chapters[chapter]; page < chapters[chapter + 1]; page++)
			{
				Assert.True(StoryPanel() == "UIPanel_Story" + chapter, "page " + page);
				Assert.True(Find("UISubPanel_" + page) != null, "page " + page);
				// Page 32 is the last one and has no right button to tap.
				if (page < 32)
				{
					Run("tap UIButton_Right");
				}
			}
		}
		Assert.Null(Find("UIButton_Right"));
		Assert.Equal("The End", Get<UIButton>("UIButton_End").Text);
		Assert.Contains("[scene] Scene_00_Main", Run("tap UIButton_End"));
	}

	[Fact]
	public void LastPageGoesToTheLevelExceptLevelFifteen()
	{
		Progress("levellocked", "3");
		Start();
		Run("tap ButtonStory", "frames 1");
		// levelName decides where escape goes: Scene_Level_2 loads that level, but Scene_Level_15
		// returns to the menu's level select.
		MainMenu.levelName = "Scene_Level_2";
		Assert.Contains("[scene] Scene_Level_2", Run("press escape"));
		Start();
		Run("tap ButtonStory", "frames 1");
		MainMenu.levelName = "Scene_Level_15";
		Assert.Contains("[scene] Scene_00_Main", Run("press escape"));
		Assert.Contains("[panel] PanelManager: PanelLevelSelect", Run("frames 2"));
	}
}
