/*
 * Dispatches each trigger touched by one of the player's skeleton colliders, choosing a branch by
 * the other collider's name and by this object's own name (feet and hands for footsteps, waist or
 * belly for pickups, neck or head for zones). The branches cover footsteps, obstacle hits that
 * cost a life, score and pending-score pickups, collectibles, swing and stairs zones, slow motion,
 * level end, tutorial panels and moving the floor collider. All shared state lives in static
 * fields of InGame and GarfieldController. After a hit, shockable stays false for 3.1 s, which
 * also blocks scoring and tutorial triggers during that window.
 */
using UnityEngine;

public class Object_Collider : MonoBehaviour {
	
	
	/// <summary>
	/// Loaded once in Awake; each foot has two step clips, chosen at random per step.
	/// </summary>
	AudioClip hit1;
	AudioClip hit2;
	AudioClip step_l1;
	AudioClip step_l2;
	AudioClip step_r1;
	AudioClip step_r2;	
	AudioClip swingClip;
	AudioClip slowmoClip;	
	AudioClip artifactClip;
	AudioClip successClip;	
	AudioClip failureClip;
	
	/// <summary>
	/// Each load gives null if the path is missing, because of the "as AudioClip" cast.
	/// </summary>
	void Awake()
	{
		hit1 = Resources.Load ("Audio/hit1") as AudioClip;
		hit2 = Resources.Load ("Audio/hit2") as AudioClip;
		step_l1 = Resources.Load ("Audio/step_left1") as AudioClip;
		step_l2 = Resources.Load ("Audio/step_left2") as AudioClip;
		step_r1 = Resources.Load ("Audio/step_right1") as AudioClip;
		step_r2 = Resources.Load ("Audio/step_right2") as AudioClip;		
		swingClip = Resources.Load ("Audio/epalm-swing-1") as AudioClip;
		slowmoClip = Resources.Load ("Audio/slowmo1") as AudioClip;
		artifactClip = Resources.Load ("Audio/artifact") as AudioClip;
		successClip = Resources.Load ("Audio/success") as AudioClip;
		failureClip = Resources.Load ("Audio/failure") as AudioClip;
		
	}
	void OnTriggerEnter (Collider other) 
	{
		// Ends the post-hit grace period lazily, at the next trigger entry after shockTimer, not
		// on a timer.
		if(Time.time > InGame.shockTimer) {
			InGame.shockable = true;
		}
		
	
		if (other.name.Contains ("_LevelFloor_Collider")) {
			if (InGame.playSteps) {
					// Determine audio			
					if(GarfieldController.myAudio != null) {
					// The upper bound is exclusive, so this gives only 1 or 2, matching the two
					// clips per foot.
					int _rand = UnityEngine.Random.Range(1, 3);
					if(name == "skinbone_null_ball_L" || name == "odi_skinbone_toes_L") {
								if(_rand == 1) {
									GarfieldController.myAudio.audio.PlayOneShot(step_l1);						
								}
								if(_rand == 2) {
									GarfieldController.myAudio.audio.PlayOneShot(step_l2);						
								}
						} else if(name == "skinbone_null_ball_R" || name == "odi_skinbone_fingers_L") {
								if(_rand == 1) {
									GarfieldController.myAudio.audio.PlayOneShot(step_r1);						
								}
								if(_rand == 2) {
									GarfieldController.myAudio.audio.PlayOneShot(step_r2);						
								}
						}
					}
				}
		} else if (other.name.Contains ("obstacle") && (!name.Contains ("ball") && !name.Contains ("fingers") && !name.Contains ("toes"))) {
			// The branch condition leaves out ball, finger and toe bones, so an obstacle hit needs
			// a body or head collider; shockable then limits it to one hit per grace window.
			if(InGame.shockable) {
				InGame.noHit = false;
				InGame.hits++;
				GarfieldController.currentHit = "yes";
				if(InGame.vibrate==true){
					Handheld.Vibrate();
				}
				// The particle spawns at the obstacle point nearest to a spot 4 units along x from
				// the hip, and is removed after 3 s.
				Object _part = GameObject.Instantiate(InGame.myGarfield.particleHit, other.ClosestPointOnBounds(GarfieldController.hipTrans.position+new Vector3(4f,0f,0f)), Quaternion.identity);
				GameObject.Destroy(_part, 3f);
				InGame.shockable = false;
				InGame.shockTimer = Time.time+3.1f;
				
				ObstPrefs _op;
				// Determine the player's new starting point
				if(other.name.Contains ("bees")) {
					// Bee obstacles sit one level deeper, so their ObstPrefs is on the grandparent
					// rather than the parent.
					_op = other.transform.parent.transform.parent.GetComponent("ObstPrefs") as ObstPrefs;
				} else {
					_op = other.transform.parent.GetComponent("ObstPrefs") as ObstPrefs;
				}
				// Sets the restart point just past the obstacle: with obstWidth 2 and obstacle z
				// 40, the new z is 42.5, while x and y stay the same.
				GarfieldController.newPosition = new Vector3(GarfieldController.playerTrans.position.x, GarfieldController.playerTrans.position.y, _op.obstWidth+0.5f+other.transform.parent.transform.position.z);
				InGame.playerLives--;
				
				UnityEngine.AudioSource.PlayClipAtPoint(hit1, new Vector3(0,0,0));
				GarfieldController.swingState = "none";
				
				// Uses the count after the decrement: with 3 lives this goes to 2 and hides sprite
				// index 2.
				InGame.lifeSprites[InGame.playerLives].active = false;
				
				// The level music stops and the failure clip plays at normal pitch, even if slow
				// motion had lowered it.
				if(InGame.playerLives == 0) {
							GarfieldController.myAudio.audio.pitch = 1f;
							InGame.slowMo = false;
							InGame.gameOver = true;
							InGame.levelMusic.Stop();
							GarfieldController.myAudio.audio.PlayOneShot(failureClip);
				}
			}
		} else if (other.name.Contains ("Score")) {

			if(name.Contains ("waist") || name.Contains ("belly")) {
			
				if(InGame.shockable) {
					string scrName = other.transform.parent.name;
					// A trailing "0" marks the pickup as used, so waist and belly entering the
					// same trigger add the score only once.
					if(scrName.EndsWith("0")) return;
					other.transform.parent.name = scrName+"0";
					// Skips the first six characters: a name such as Score_50 gives 50, and a
					// non-numeric rest throws.
					UpdateScore(int.Parse (other.name.Substring (6)));
				}
			}
		} else if (other.name.Contains ("Pending")) {
		
			if(name.Contains ("waist") || name.Contains ("belly")) {
				// Stores the amount without adding it; "Pending_25" gives 25, paid out later by a
				// Collect trigger.
				InGame.pendingScore = int.Parse (other.name.Substring (8));
			}
		} else if (other.name.Contains ("Collect")) {
		
			if(name.Contains ("waist") || name.Contains ("belly")) {
			
			
				if(InGame.shockable) {
					string scrName = other.transform.parent.name;
					if(scrName.EndsWith("0")) return;
					other.transform.parent.name = scrName+"0";
					// UpdateScore then resets pendingScore to 0, so a second Collect adds nothing
					// until a new Pending trigger.
					UpdateScore(InGame.pendingScore);
				}
			}
		} else if (other.transform.parent.name.Contains ("Bonus")) {
		
			InGame.gotCollected = 1;
			// Shows the current level's collectible name in upper case; the trigger is destroyed,
			// so it fires once.
			TweenIngameText.DisplayText(LevelsClass.levelCollectibles[MainMenu.levelNumber].ToUpper (), Color.yellow);
			GarfieldController.myAudio.audio.PlayOneShot(artifactClip);
			Destroy (other.gameObject);
		
		} else if (other.name.Contains ("SwingArea")) {
			if(name.Contains ("neck") || name.Contains ("head")) {
				GarfieldController.swingState = "pending";
			}
		} else if (other.name == "Stairs_Button_Area") {
				if(name.Contains ("waist") || name.Contains ("belly")) {
				// Only "up" moves to "pending"; other stair states ignore this area.
				if(GarfieldController.stairsState == "up") {
					GarfieldController.stairsState = "pending";
				}
			}
		} else if (other.name.Contains ("Stairs_End") || other.name.Contains ("Stairs_Up")) {
		
			if(name.Contains ("neck") || name.Contains ("head")) {

				// This check comes before the "_End" branch, so a "Stairs_End" collider never ends
				// the level.
				GarfieldController.stairsState = "starting_up";
			}
		
		} else if (other.name.Contains ("Slowmo_Start")) {
		
			TweenIngameText.DisplayText("SLOW MOTION", Color.green);
			GarfieldController.myAudio.PlayOneShot(slowmoClip);
			
			// Halves game speed; the start trigger is destroyed so slow motion starts once per
			// trigger.
			Time.timeScale = 0.5f;
			InGame.slowMo = true;
			InGame.usedSlowmo = true;
			Destroy (other.gameObject);
		
		} else if (other.name.Contains ("Slowmo_Stop")) {
		
			if(name.Contains ("waist") || name.Contains ("belly")) {
			
			GarfieldController.myAudio.pitch = -1f;
			// The slow-motion clip plays only if the time scale was not already 1, that is, while
			// slow motion was on.
			if(Time.timeScale==1) {
					} else {
						GarfieldController.myAudio.PlayOneShot(slowmoClip);
			}
			
			GarfieldController.myAudio.pitch = 1f;
			Time.timeScale = 1f;
			InGame.slowMo = false;
			
			}
		} else if (other.name.Contains ("_End")) {
		
			if(name.Contains ("waist") || name.Contains ("belly")) {
			
			// Reached only by names with "_End" that did not match an earlier branch, such as the
			// stairs or slow-motion triggers.
			InGame.levelComplete = true;
			InGame.levelMusic.Stop();
			
			GarfieldController.myAudio.audio.pitch = 1f;
			GarfieldController.myAudio.audio.PlayOneShot(successClip);
			}
		
		} else if (other.name.Contains ("Tutorial_")) {
			
			// A tutorial already stored as "yes" under this trigger's name is skipped.
			if(PlayerPrefs.GetString (other.name) != "yes") {
				if(name.Contains ("waist") || name.Contains ("belly")) {
					if(InGame.shockable) {
						InGame.allowedButton = "none";
						InGame.allowText = "none";					
					}
				}
				
			}
		} else if (other.name.Contains ("ShowTut")) {
		
			
			if(name.Contains ("waist") || name.Contains ("belly")) {		
				// Keyed by the parent's name, so each ShowTut panel appears once while that
				// preference stays "yes".
				if(InGame.shockable&&(PlayerPrefs.GetString (other.transform.parent.name)!="yes")) {
					
					PlayerPrefs.SetString(other.transform.parent.name, "yes");
					// Takes the part after the first underscore: "ShowTut_jump" gives "jump".
					InGame.allowText = other.name.Split('_')[1];
					InGame.panelMgr.BringIn("Panel"+other.transform.parent.name);
					// Keeps the current scale before pausing with 0, so slow motion can be
					// restored instead of forcing 1.
					InGame.cachedTimescale = Time.timeScale;
					Time.timeScale = 0f;
					
					// Tutorials 1_1 to 4_1 each light their matching button glow, indexes 0 to 4;
					// any other name turns all five off.
					if(other.transform.parent.name == "Tutorial_1_1") {
						InGame.buttonGlows[0].active = true;
					} else if(other.transform.parent.name == "Tutorial_1_2") {
						InGame.buttonGlows[1].active = true;	
					} else if(other.transform.parent.name == "Tutorial_2_1") {
						InGame.buttonGlows[2].active = true;				
					} else if(other.transform.parent.name == "Tutorial_3_1") {
						InGame.buttonGlows[3].active = true;				
					} else if(other.transform.parent.name == "Tutorial_4_1") {
						InGame.buttonGlows[4].active = true;				
					} else {
						InGame.buttonGlows[0].active = false;
						InGame.buttonGlows[1].active = false;
						InGame.buttonGlows[2].active = false;
						InGame.buttonGlows[3].active = false;
						InGame.buttonGlows[4].active = false;						
					}
					
				}
			}
			
		} else if (other.name == "MoveFloorCollider") {
			// Moves the floor collider 100 units ahead in z, e.g. from 200 to 300, each time this
			// trigger is reached.
			InGame.floorCollider.transform.position = new Vector3(InGame.floorCollider.transform.position.x, InGame.floorCollider.transform.position.y, InGame.floorCollider.transform.position.z+100f);
				
		}
		
	}
	
	void OnTriggerExit (Collider other) {

		if (name.Contains ("neck") || name.Contains ("head")) {
			if (other.name == "Stairs_Button_Area") {
		
				// Stairs state on leaving the button area: "waiting" becomes "starting_down", the
				// three down states are kept, and any other state goes back to "up".
				if(GarfieldController.stairsState == "waiting") {
					GarfieldController.stairsState = "starting_down";
				} else if (GarfieldController.stairsState == "starting_down") {			
				} else if (GarfieldController.stairsState == "pending_down") {
				} else if (GarfieldController.stairsState == "down") {
				} else {
				GarfieldController.stairsState = "up";
				}
			}
				
			
			if (other.name == "SwingArea") {
				// Leaving the swing zone cancels a pending or active swing.
				GarfieldController.swingState = "none";
			}
		}
	}
	
	void UpdateScore(int scr) {
				// Real time is used so slow motion and a timeScale of 0 do not affect the recorded
				// moment.
				InGame.lastScoreTime = Time.realtimeSinceStartup;
				InGame.pendingScore = 0;
				InGame.score += scr;
				InGame.scoreText.Text = InGame.score.ToString();
				TweenIngameScore.ScaleEffect(InGame.scoreText.transform);
	}
}
