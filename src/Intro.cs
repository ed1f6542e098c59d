/*
 * Runs a paged story screen. It binds 33 text labels, 33 page panels and 8 chapter panel managers
 * by object name, fills in the labels, and shows the pages from storystart to storyend, both read
 * from PlayerPrefs. Right and Left step the current page. Each step recomputes the chapter through
 * GetMainIndex, brings in that chapter's panel and turns on the current page. At the last page the
 * right button gives way to an end button, and going past it, or pressing Escape, shows the
 * loading popup and loads the next scene.
 */
using UnityEngine;

public class Intro : MonoBehaviour {
	
	UIPanelManager panelMgr;
	UIPanelManager[] subPanelMgr;
	UIPanel[] subPanels;
	
	GameObject buttonLeft;
	GameObject buttonRight;
	GameObject buttonEnd;
	
	/// <summary>
	/// start and end are the inclusive page range from PlayerPrefs; current is the page on screen
	/// and an index into subPanels and texts.
	/// </summary>
	int start,end,current,locked;
	
	SpriteText[] texts;
	SpriteText storyLabel;
	
	/// <summary>
	/// The loading popup is hidden once Awake has finished and shown just before a scene load.
	/// </summary>
	static GameObject loadObj;
	
	void Awake () {
		subPanelMgr = new UIPanelManager[8];
		subPanels = new UIPanel[33];
		
		// Each lookup needs an object with exactly this name and numeric suffix, since
		// GameObject.Find returns null for a missing or inactive object and the GetComponent call
		// on it then throws.
		for (int i = 0; i < subPanelMgr.Length; i++) {
			subPanelMgr[i] = (UIPanelManager)GameObject.Find("UISubPanelManager_" + i).GetComponent("UIPanelManager");
		}

		for (int i = 0; i < subPanels.Length; i++) {
			subPanels[i] = (UIPanel)GameObject.Find("UISubPanel_" + i).GetComponent("UIPanel");
		}
		
		panelMgr = (UIPanelManager)GameObject.Find("UIPanelManager").GetComponent("UIPanelManager");
		panelMgr.transform.localScale = new Vector3(MainMenu.screenScale,MainMenu.screenScale,1);
		
		buttonRight = GameObject.Find("UIButton_Right");
		buttonLeft = GameObject.Find("UIButton_Left");
		buttonEnd = GameObject.Find("UIButton_End");
		
		// The end button is looked up before it is deactivated because GameObject.Find does not
		// return inactive objects; the loading popup below follows the same order.
		buttonEnd.SetActiveRecursively(false);
		
		loadObj = GameObject.Find("PopupLoading");
		
		PlayerPrefs.SetString("newstory","no");
		
		texts = new SpriteText[33];
		
		for (int i = 0; i < texts.Length; i++) {
			texts[i] = (SpriteText)GameObject.Find("LabelStoryText_" + i).GetComponent("SpriteText");
		}
		
		texts[0].Text = "Odie likes to play outside. He always comes home muddy and dirty - bad dog! -";
		texts[1].Text = "and makes a big mess around the house.";
		
		texts[2].Text = "One day, Jon chanced upon a TV commercial for an amazing new gadget: the Bath-o-matic!";
		texts[3].Text = "Jon had a great idea. He spent all the money he was saving for a new accordion to buy the pet-bathing robot.";
		texts[4].Text = "A remote-controlled collar is included, and the robot will chase dirty dogs and filthy felines!";
		
		texts[5].Text = "The robot was delivered but Jon wasn't home. He still wasn't back from his weekend getaway to Hawaii with Liz.";
		texts[6].Text = "Garfield sees the robot, and with an evil grin, hatches yet another playful plan.";
		
		texts[7].Text = "The robot automatically chases Odie. The dirty dog refuses to take a bath!";
		texts[8].Text = "Help Odie escape the robot so he can play outside again!";
		
		texts[9].Text = "At last! Odie has successfully escaped! He's now out of the house, happily playing in the muddy backyard again.";
		
		texts[10].Text = "While Garfield was amused watching poor Odie escape from the robot, he became distracted by a familiar and delicious scent. Lasagna!!!";
		texts[11].Text = "Tempted as always, he pounced on it at lightning speed! But it was a trap!";
		texts[12].Text = "Too late! Another remote-controlled collar grabbed his neck!";
		texts[13].Text = "\"Hey! Don't chase me! I'm clean! This stupid machine must be defective! No time to send a complaint -- gotta run!\"";
		texts[14].Text = "Good Luck, Garfield!";

		texts[15].Text = "Finally, Garfield and Odie have successfully locked the rogue robot inside the kitchen!";
		texts[16].Text = "The whole house is a complete mess, with everything scattered and broken into pieces!";
		texts[17].Text = "Suddenly, the broken household items start to move on their own! They look very, very angry!";
		texts[18].Text = "Now Garfield and Odie have to do something about this... and fast! They have to reach the bedroom closet to get their cleaning weapon...err...gear.";
		texts[19].Text = "But how? Can you help them reach the bedroom closet in time?";
		
		texts[20].Text = "Jon is back and is very hungry. He goes through the kitchen door to grab something to eat.";
		texts[21].Text = "Oh no! He let the robot out! The robot is very angry and grabs Jon! Jon is in danger!";
		texts[22].Text = "Garfield and Odie have to do something about this...Or else, they'll be left homeless and very hungry!";
		texts[23].Text = "Then the doorbell rings. Someone's at the door! Who could it be?";
		texts[24].Text = "Help Garfield and Odie get through the backyard and answer the door.";
		
		texts[25].Text = "The robot just broke down. The battery got drained. Jon is saved! Odie is safe outside. Garfield has saved the day!";
		texts[26].Text = "Now we must answer the door to see who it is...";
		texts[27].Text = "It's the salesman from the TV shopping show.";
		texts[28].Text = "Hello, Mr. Arbuckle! I would like to take the Bath-o-matic back to the store. It turns out, this machine is not a hundred-percent safe for pets. Oops! Here's your refund voucher.";
		texts[29].Text = "The salesman takes the robot and drives away.";
		
		texts[30].Text = "Well, that's that. Let's go watch TV and stuff ourselves with potato chips 'til we get sick!";
		texts[31].Text = "It's a peaceful Sunday afternoon at last! They can finally enjoy a relaxing nap together at the comfort of the easy chair.";
		texts[32].Text = "The best part of the happy ending: Garfield is dreaming of having a hefty helping of lasagna.";
		
		loadObj.SetActiveRecursively(false);
		
		start = PlayerPrefs.GetInt("storystart");
		end = PlayerPrefs.GetInt("storyend");
		current = start;
		
		// The left button starts hidden, since stepping back from the first page would leave the
		// range.
		if (current == start) {
			buttonLeft.active = false;
		}
				
		// The chapter panel and its page are brought in together; for example, storystart 9 opens
		// UIPanel_Story2 and UISubPanel_9.
		panelMgr.BringIn("UIPanel_Story" + GetMainIndex());	
		subPanelMgr[GetMainIndex()].BringIn("UISubPanel_" + current);
		
		// Starts this object's AudioSource at the playback position held in MainMenu.mainAudioPos.
		audio.time = MainMenu.mainAudioPos;
	}
	
	void Update () {
		// Setting current to end makes Right take its scene-loading branch, so Escape skips the
		// rest of the story.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			current = end;
			Right();
		}
	}
	
	void Right () {
		// Past the last page, the main menu scene loads, with bringPlay set first, when
		// InGame.toMenu is set or the stored level is Scene_Level_15; otherwise MainMenu.levelName
		// loads.
		if (current == end) {
			loadObj.SetActiveRecursively(true);
			if (InGame.toMenu) {
				MainMenu.bringPlay = true;
				Application.LoadLevel("Scene_00_Main");
			} else {
				if (MainMenu.levelName == "Scene_Level_15") {
					MainMenu.bringPlay = true;
					Application.LoadLevel("Scene_00_Main");
				} else {
					Application.LoadLevel(MainMenu.levelName);
				}
			}
		} else {
			current++;
			
			print(current);
			
			// On the last page the end button replaces the right button, and on page 32 its label
			// reads The End.
			if (current == end) {
				buttonEnd.SetActiveRecursively(true);
				buttonRight.active = false;
				
				if (current == 32) {
					UIButton tempButton = buttonEnd.GetComponent("UIButton") as UIBtnChangePanel;
					tempButton.Text = "The End";
				}
			}
			
			panelMgr.BringIn("UIPanel_Story" + GetMainIndex());
			
			// Turns the chapter manager's whole tree off and then only its root back on, so its
			// children stay off until the current page is switched on below.
			subPanelMgr[GetMainIndex()].gameObject.SetActiveRecursively(false);
			subPanelMgr[GetMainIndex()].gameObject.active = true;
			
			// The guards keep the neighbouring indices inside the 33-entry array.
			if (current > 1) {
				subPanels[current - 1].gameObject.SetActiveRecursively(false);
			}
			if (current < 32) {
				subPanels[current + 1].gameObject.SetActiveRecursively(false);
			}
			subPanels[current].gameObject.active = true;
			subPanels[current].gameObject.SetActiveRecursively(true);			
			
			buttonLeft.active = true;
		}
	}
	
	/// <summary>
	/// Callers must not invoke this on the start page, where the left button is hidden; otherwise
	/// current leaves the story range, and below 0 indexing fails.
	/// </summary>
	void Left () {
		current--;
		panelMgr.BringIn("UIPanel_Story" + GetMainIndex());
		
		subPanelMgr[GetMainIndex()].gameObject.SetActiveRecursively(false);
		subPanelMgr[GetMainIndex()].gameObject.active = true;
		
		if (current > 1) {
			subPanels[current - 1].gameObject.SetActiveRecursively(false);
		}
		if (current < 32) {
			subPanels[current + 1].gameObject.SetActiveRecursively(false);
		}
		subPanels[current].gameObject.SetActiveRecursively(true);		
		
		// Back on the first page the left button hides again, and any backward step restores the
		// right button and hides the end button.
		if (current == start) {
			buttonLeft.active = false;
		}
		
		buttonRight.active = true;
		buttonEnd.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// Maps a page to a chapter by fixed ranges: 0-4 give 0, 5-8 give 1, 9-12 give 2, 13-14 give 3,
	/// 15-19 give 4, 20-24 give 5, 25-30 give 6, and 31 or more give 7. For example, 25 misses
	/// every earlier range and matches the 15-30 test, giving 6, while negative values fall into
	/// the first branch.
	/// </summary>
	int GetMainIndex () {		
		if (current < 5) {
			return 0;
		}  
		else if (current > 4 && current < 9) {
			return 1;
		} else if (current > 8 && current < 13) {
			return 2;
		} else if (current > 12 && current < 15) {
			return 3;
		} else if (current > 14 && current < 20) {
			return 4;
		} else if (current > 19 && current < 25) {
			return 5;
		} else if (current > 14 && current < 31) {
			return 6;
		} else if (current > 30) {
			return 7;
		}
		return 0;			
	}
}
