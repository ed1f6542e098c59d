using UnityEngine;

public class PlayerLightMovement : MonoBehaviour {

	private Transform hipTrans;
	private Transform myTrans;
	private Projector myProj;
	private float startDiff;
	// Use this for initialization
	void Start () {
			hipTrans = GameObject.FindGameObjectWithTag("Hip").transform;
			myTrans = transform;
		// The vertical gap to the hip is taken once and kept, so the light follows jumps only in
		// y.
		startDiff = myTrans.position.y - hipTrans.position.y;
	}
	
	// Update is called once per frame
	void LateUpdate () {
		

		// Runs in LateUpdate so it reads the hip after animation has moved it this frame.
		myTrans.position = new Vector3(myTrans.position.x, hipTrans.position.y + startDiff, myTrans.position.z);
	}
}
