using UnityEngine;

public class MovingObstRandomizer : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		// Start the "fly" loop at a random point so copies of this obstacle do not flap in step.
		animation["fly"].normalizedTime = Random.value;

	}
	

}
