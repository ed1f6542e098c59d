/*
 * Per-obstacle sizes; obstWidth sets the player's restart point after a hit.
 */
using UnityEngine;

public class ObstPrefs : MonoBehaviour {

	public float obstWidth;
	public float obstPadding;
	public float obstOffset;
}
