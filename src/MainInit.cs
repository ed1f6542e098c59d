/*
 * Loads the Scene_00_Main_Real scene as soon as this object wakes.
 */
using UnityEngine;

public class MainInit : MonoBehaviour {

	void Awake () {
		Application.LoadLevel("Scene_00_Main_Real");
	}
}
