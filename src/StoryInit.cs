using UnityEngine;
public class StoryInit : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		// This scene only sends the player straight to the story scene.
		Application.LoadLevel("Scene_00_Story_Real");
	}
}
