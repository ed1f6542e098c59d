using UnityEngine;

public class TextureBias : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
		// A positive bias picks smaller mip levels, making the texture softer.
		renderer.material.mainTexture.mipMapBias = 0.5f;

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
