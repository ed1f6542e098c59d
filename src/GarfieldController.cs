/*
 * Drives the runner each frame. Held keys or touch flags pick an action animation, and a new
 * action may only cut in once the current clip is far enough along. A string state machine in
 * stairsState moves the runner down or up stairs, and CameraMovement reads the same field. A
 * non-empty currentHit hides the character, then Invoke timers respawn it, blink it and show it
 * again. Speed ramps up to a cap while running and ramps down after the level is complete, and it
 * moves the parent transform forward.
 */
using UnityEngine;

public class GarfieldController : MonoBehaviour
{
	public AudioClip jumpClip;

	public AudioClip slideClip;

	public AudioClip diveClip;

	public AudioClip swingClip;

	public AudioClip stairsdownClip;

	public AudioClip starisupClip;

	public ParticleSystem particleHit;

	private float currentLane;

	/// <summary>
	/// Each length is the normalizedTime an action clip must pass before input may replace it. A
	/// value of 1 for the tube clips means the whole clip must finish.
	/// </summary>
	private float jumpLength = 0.3f;

	private float slideLength = 0.3f;

	private float diveLength = 0.3f;

	private float swingLength = 0.5f;

	private float tubeupLength = 1f;

	private float tubedownLength = 1f;

	/// <summary>
	/// Cap on playerSpeed, in units per second along local z. The run clip's speed is playerSpeed
	/// divided by this value.
	/// </summary>
	private float maxSpeed = 3.5f;

	private Material faceMaterial;

	private AudioSource slideAudio;

	private ParticleSystem appearParticle;

	private string lastAnimation = string.Empty;

	/// <summary>
	/// These statics are shared with other scripts and are reset in Start, so the runner's state
	/// does not carry over from a previous run.
	/// </summary>
	public static Transform hipTrans;

	public static GameObject blobShadow;

	public static bool buttonPressed;

	public static bool buttonJump;

	public static bool buttonSlide;

	public static bool buttonDive;

	public static bool buttonSwing;

	public static bool buttonTube;

	public static int currentButton;

	public static string currentHit;

	public static float playerSpeed;

	public static string swingState;

	/// <summary>
	/// Known values are "up", "down", "starting_up", "pending_up", "starting_down", "pending_down",
	/// "pending" and "waiting". This class advances starting_X to pending_X to X.
	/// </summary>
	public static string stairsState;

	public static Transform playerTrans;

	public static AudioSource myAudio;

	public static Animation myAnim;

	public static Vector3 newPosition;

	public static Renderer myRenderer;

	/// <summary>
	/// Set to true once a hit has been fully handled, after blinking stops. While it is false, a
	/// further hit is not processed.
	/// </summary>
	public static bool executedHit;

	private void Start()
	{
		playerTrans = base.transform.parent.transform;
		myAudio = base.audio;
		myAnim = base.animation;
		hipTrans = GameObject.FindGameObjectWithTag("Hip").transform;
		blobShadow = GameObject.Find("Blob Shadow Projector");
		slideAudio = GameObject.Find("AudioSlide").audio;
		appearParticle = GameObject.Find("Particle_Appear").GetComponent("ParticleSystem") as ParticleSystem;

		// Only the "garfield" model has a face material, at index 1. Every later faceMaterial use
		// checks the same selectedChar condition.
		if (InGame.selectedChar == "garfield")
		{
			myRenderer = GameObject.Find("polymsh").transform.renderer;
			faceMaterial = myRenderer.materials[1];
		}
		else
		{
			myRenderer = GameObject.Find("polymsh16").transform.renderer;
		}
		swingState = "none";
		stairsState = "up";
		playerSpeed = 0.1f;
		// The run clip starts frozen, and Update raises its speed as playerSpeed grows.
		base.animation["run"].speed = 0f;
		buttonPressed = false;
		buttonJump = false;
		buttonSlide = false;
		buttonSwing = false;
		buttonDive = false;
		buttonTube = false;
		// Starts as true so that the first hit is handled.
		executedHit = true;
		currentButton = 0;
		currentHit = string.Empty;
	}

	private void Update()
	{
		if (!InGame.running)
		{
			return;
		}
		// Releasing a touch, or a level state that allows no button, clears every action flag.
		if (Input.GetMouseButtonUp(0) || InGame.allowedButton == "none")
		{
			buttonJump = false;
			buttonSlide = false;
			buttonDive = false;
			buttonSwing = false;
			buttonTube = false;
		}
		// Keyboard input applies only on Windows platforms. The order sets the priority when
		// several keys are held: up, then down, right, a or left, then z.
		if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsWebPlayer)
		{
			if (Input.GetKey("up"))
			{
				buttonJump = true;
			}
			else if (Input.GetKey("down"))
			{
				buttonSlide = true;
			}
			else if (Input.GetKey("right"))
			{
				buttonDive = true;
			}
			else if (Input.GetKey("a") || Input.GetKey("left"))
			{
				buttonSwing = true;
			}
			else if (Input.GetKey("z"))
			{
				buttonTube = true;
			}
			if (Input.GetKeyUp("up") || Input.GetKeyUp("down") || Input.GetKeyUp("right") || Input.GetKeyUp("a") || Input.GetKeyUp("left") || Input.GetKeyUp("z"))
			{
				buttonJump = false;
				buttonSlide = false;
				buttonDive = false;
				buttonSwing = false;
				buttonTube = false;
			}
		}
		if (!base.animation.IsPlaying("slide") && slideAudio.isPlaying)
		{
			slideAudio.Stop();
		}
		// When swingState is "none", the swing clip ends almost at once and fades back to run.
		if (base.animation.IsPlaying("swing") && swingState == "none" && base.animation["swing"].normalizedTime > 0.05f)
		{
			base.animation.CrossFade("run", 0.3f);
		}
		// A tube_down clip started without a pending stairs move is cut short after 10% of its
		// length.
		if (base.animation.IsPlaying("tube_down") && base.animation["tube_down"].normalizedTime > 0.1f && (stairsState == "up" || stairsState == "down"))
		{
			base.animation.CrossFade("run", 0.15f);
		}
		// The "starting_up" state lasts a single frame. It plays tube_up and snaps the runner's x
		// and y to 0, keeping its forward z.
		if (stairsState == "starting_up")
		{
			stairsState = "pending_up";
			StartTubeUp();
			playerTrans.position = new Vector3(0f, 0f, playerTrans.position.z);
		}
		if (stairsState == "pending_up" && !base.animation.IsPlaying("tube_up"))
		{
			stairsState = "up";
		}
		if (stairsState == "starting_down")
		{
			stairsState = "pending_down";
			StartTubeDown();
		}
		// The runner is placed on the lower level only after tube_down has finished, and the
		// camera follows the hip until then.
		if (stairsState == "pending_down" && !base.animation.IsPlaying("tube_down"))
		{
			stairsState = "down";
			playerTrans.position = new Vector3(2.5f, -2.9f, playerTrans.position.z);
		}
		// While the state is "waiting", the action block below is skipped, so no new action starts
		// and run is not restarted.
		if (stairsState == "pending" && buttonTube)
		{
			stairsState = "waiting";
		}
		if (currentHit == string.Empty && stairsState != "waiting")
		{
			if (base.animation.IsPlaying("jump") || base.animation.IsPlaying("slide") || base.animation.IsPlaying("dive") || base.animation.IsPlaying("swing") || base.animation.IsPlaying("tube_up") || base.animation.IsPlaying("tube_down"))
			{
				// Chaining is considered only after some action clip has passed its threshold, for
				// example jump past 0.3 of its length. Each branch then sets its own, often later,
				// cut-in point.
				if (base.animation["slide"].normalizedTime > slideLength || base.animation["swing"].normalizedTime > swingLength || base.animation["dive"].normalizedTime > diveLength || base.animation["jump"].normalizedTime > jumpLength || base.animation["tube_up"].normalizedTime > tubeupLength || base.animation["tube_down"].normalizedTime > tubedownLength)
				{
					if (base.animation.IsPlaying("slide"))
					{
						if (buttonJump)
						{
							StartJump(0f);
						}
						else if (buttonDive)
						{
							StartDive(0f);
						}
						else if (buttonSwing)
						{
							StartSwing(0f);
						}
						else if (buttonSlide)
						{
							// Holding slide rewinds the slide to 60%, so it lasts as long as the
							// key is held.
							base.animation["slide"].normalizedTime = 0.6f;
						}
					}
					else if (base.animation.IsPlaying("jump"))
					{
						if (buttonDive)
						{
							// Diving out of a jump waits until 95% of the jump, then starts the
							// dive 10% in.
							if (base.animation["jump"].normalizedTime > 0.95f)
							{
								StartDive(0.1f);
							}
						}
						else if (buttonJump)
						{
							if (base.animation["jump"].normalizedTime > 0.95f)
							{
								StartJump(0f);
							}
						}
						else if (buttonSwing)
						{
							StartSwing(0.1f);
						}
						else if (buttonSlide && base.animation["jump"].normalizedTime > 0.8f)
						{
							StartSlide();
						}
					}
					else if (base.animation.IsPlaying("swing"))
					{
						if (buttonJump)
						{
							StartJump(0.1f);
						}
						else if (buttonDive)
						{
							StartDive(0.1f);
						}
						else if (buttonSlide)
						{
							if (base.animation["swing"].normalizedTime > 0.8)
							{
								StartSlide();
							}
						}
						else if (buttonSwing && base.animation["swing"].normalizedTime > 0.7)
						{
							StartSwing(0.1f);
						}
					}
					else if (base.animation.IsPlaying("dive"))
					{
						if (buttonJump)
						{
							if (base.animation["dive"].normalizedTime > 0.9f)
							{
								StartJump(0f);
							}
						}
						else if (buttonSlide)
						{
							if (base.animation["dive"].normalizedTime > 0.9f)
							{
								StartSlide();
							}
						}
						else if (buttonSwing)
						{
							StartSwing(0.1f);
						}
						else if (buttonDive && base.animation["dive"].normalizedTime > 0.9f)
						{
							StartDive(0f);
						}
					}
				}
			}
			else if (buttonJump)
			{
				StartJump(0f);
			}
			else if (buttonSlide)
			{
				StartSlide();
			}
			else if (buttonDive)
			{
				StartDive(0f);
			}
			else if (buttonSwing)
			{
				StartSwing(0f);
			}
			else if (buttonTube)
			{
				StartTubeDown();
			}
			else if (!base.animation.IsPlaying("run"))
			{
				base.animation.Play("run");
				if (InGame.selectedChar == "garfield")
				{
					// Shifts the face texture offset by half its width for running. Every action
					// resets it to 0.
					faceMaterial.SetTextureOffset("_MainTex", new Vector2(0.5f, 0f));
					if (lastAnimation == "slide")
					{
						base.animation["run"].normalizedTime = 0.7f;
					}
					else if (lastAnimation == "jump")
					{
						base.animation["run"].normalizedTime = 0.7f;
					}
					else if (lastAnimation == "dive")
					{
						base.animation["run"].normalizedTime = 0.7f;
					}
				}
				else if (lastAnimation == "slide")
				{
					base.animation["run"].normalizedTime = 0.3f;
				}
				else if (lastAnimation == "jump")
				{
					base.animation["run"].normalizedTime = 0.5f;
				}
				else if (lastAnimation == "dive")
				{
					base.animation["run"].normalizedTime = 0.5f;
				}
			}
		}
		// Runs once per hit: playerSpeed is set to 0 and executedHit is cleared, so later frames
		// skip this block until StopBlinking.
		if (currentHit != string.Empty && playerSpeed != 0f && executedHit)
		{
			executedHit = false;
			base.animation.Stop();
			playerSpeed = 0f;
			HideChar();
			if (InGame.playerLives > 0)
			{
				// Timeline after a hit: at 0.5 s the runner moves to newPosition, at 1.5 s run
				// restarts and blinking begins every 0.1 s, and blinking stops at the absolute
				// time InGame.shockTimer.
				Invoke("StartRun", 1.5f);
				Invoke("StartPrepare", 0.5f);
				InvokeRepeating("StartBlinking", 1.5f, 0.1f);
				Invoke("StopBlinking", InGame.shockTimer - Time.time);
			}
		}
		// With no lives left, normal time is restored and this component is disabled, so Update no
		// longer runs.
		if (InGame.playerLives < 1)
		{
			playerSpeed = 0f;
			InGame.slowMo = false;
			Time.timeScale = 1f;
			base.enabled = false;
		}
		if (base.animation.IsPlaying("slide") && !base.audio.isPlaying)
		{
			base.audio.Play();
		}
		if (!InGame.levelComplete)
		{
			if (currentHit == string.Empty)
			{
				// Adds 0.05 per frame, so starting from 0.1 it takes 68 frames to reach 3.5. At
				// 1.75 the run clip plays at 0.5 speed.
				if (playerSpeed < maxSpeed)
				{
					playerSpeed += 0.05f;
					base.animation["run"].speed = playerSpeed / maxSpeed;
				}
				else
				{
					playerSpeed = maxSpeed;
				}
			}
		}
		else
		{
			// After the level is complete, speed falls by 0.04 per frame, so from 3.5 the runner
			// stops in about 88 frames and the component disables itself.
			playerSpeed -= 0.04f;
			base.animation["run"].speed = playerSpeed / maxSpeed;
			if (playerSpeed < 0f)
			{
				base.enabled = false;
			}
		}
		// playerSpeed is in units per second along the parent's local z, because it is scaled by
		// deltaTime.
		playerTrans.Translate(0f, 0f, playerSpeed * Time.deltaTime);
	}

	private void StartJump(float myNorm)
	{
		base.animation.Play("jump");
		base.animation["jump"].normalizedTime = myNorm;
		base.audio.PlayOneShot(jumpClip);
		lastAnimation = "jump";
		if (InGame.selectedChar == "garfield")
		{
			faceMaterial.SetTextureOffset("_MainTex", new Vector2(0f, 0f));
		}
	}

	private void StartSlide()
	{
		base.animation.Play("slide");
		slideAudio.Play();
		lastAnimation = "slide";
		if (InGame.selectedChar == "garfield")
		{
			faceMaterial.SetTextureOffset("_MainTex", new Vector2(0f, 0f));
		}
	}

	private void StartDive(float myNorm)
	{
		base.animation.Play("dive");
		base.animation["dive"].normalizedTime = myNorm;
		base.audio.PlayOneShot(diveClip);
		lastAnimation = "dive";
		if (InGame.selectedChar == "garfield")
		{
			faceMaterial.SetTextureOffset("_MainTex", new Vector2(0f, 0f));
		}
	}

	private void StartSwing(float myNorm)
	{
		base.animation.Play("swing");
		base.animation["swing"].normalizedTime = myNorm;
		base.audio.PlayOneShot(swingClip);
		lastAnimation = "swing";
		if (InGame.selectedChar == "garfield")
		{
			faceMaterial.SetTextureOffset("_MainTex", new Vector2(0f, 0f));
		}
	}

	private void StartTubeDown()
	{
		base.animation.Play("tube_down");
		base.audio.PlayOneShot(stairsdownClip);
		lastAnimation = "tube_down";
		if (InGame.selectedChar == "garfield")
		{
			faceMaterial.SetTextureOffset("_MainTex", new Vector2(0f, 0f));
		}
	}

	private void StartTubeUp()
	{
		base.animation.Play("tube_up");
		base.audio.PlayOneShot(starisupClip);
		lastAnimation = "tube_up";
		if (InGame.selectedChar == "garfield")
		{
			faceMaterial.SetTextureOffset("_MainTex", new Vector2(0f, 0f));
		}
	}

	private void StartRun()
	{
		base.animation.Play("run");
		currentHit = string.Empty;
		if (InGame.selectedChar == "garfield")
		{
			faceMaterial.SetTextureOffset("_MainTex", new Vector2(0.5f, 0f));
		}
	}

	private void StartPrepare()
	{
		// The particle is placed at the respawn x and z, but at a fixed height of 0.5.
		playerTrans.position = newPosition;
		appearParticle.transform.position = new Vector3(newPosition.x, 0.5f, newPosition.z);
		appearParticle.Play();
	}

	/// <summary>
	/// Called every 0.1 s, toggling visibility based on the renderer's current state.
	/// </summary>
	private void StartBlinking()
	{
		if (!myRenderer.enabled)
		{
			ShowChar();
		}
		else
		{
			HideChar();
		}
	}

	private void StopBlinking()
	{
		ShowChar();
		// CancelInvoke with no arguments stops every pending Invoke on this behaviour, including
		// the repeating StartBlinking.
		CancelInvoke();
		executedHit = true;
	}

	private void HideChar()
	{
		myRenderer.enabled = false;
		blobShadow.active = false;
		InGame.boots.active = false;
		InGame.coat.active = false;
		InGame.hat.active = false;
	}

	/// <summary>
	/// Accessories come back only if the matching InGame flag is set, while HideChar always hides
	/// all three.
	/// </summary>
	private void ShowChar()
	{
		myRenderer.enabled = true;
		blobShadow.active = true;
		if (InGame.hasBoots)
		{
			InGame.boots.active = true;
		}
		if (InGame.hasCoat)
		{
			InGame.coat.active = true;
		}
		if (InGame.hasHat)
		{
			InGame.hat.active = true;
		}
	}
}
