/*
 * Resets the rotation to identity in both Update and LateUpdate, keeping the object unrotated.
 */
using UnityEngine;

public class LockRotation : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
		transform.rotation = Quaternion.identity;
	}
	
	void LateUpdate () {
		transform.rotation = Quaternion.identity;
	}
}
