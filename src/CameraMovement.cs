/*
 * Each frame after movement, holds the camera at its starting offset from the runner, following
 * only x and y, and keeps its height between -1 and its starting height.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour
{
	private Transform myTrans;

	private Transform rootTrans;

	private Vector3 startPos;

	private void Start()
	{
		myTrans = base.transform;
		rootTrans = myTrans.root;
		startPos = myTrans.position;
	}

	private void LateUpdate()
	{
		if (InGame.running)
		{
			if (GarfieldController.stairsState == "pending_down" || GarfieldController.stairsState == "pending_up")
			{
				// While a stairs move is pending, the hip bone carries the motion rather than the
				// root, so the camera follows the hip and sits 1 unit further back in x.
				myTrans.position = new Vector3(InGame.hipTrans.position.x + startPos.x - 1f, InGame.hipTrans.position.y + startPos.y, myTrans.position.z);
				if (myTrans.position.y > startPos.y)
				{
					myTrans.position = new Vector3(myTrans.position.x, startPos.y, myTrans.position.z);
				}
				else if (myTrans.position.y < -1f)
				{
					myTrans.position = new Vector3(myTrans.position.x, -1f, myTrans.position.z);
				}
			}
			else
			{
				myTrans.position = new Vector3(startPos.x + rootTrans.position.x, startPos.y + rootTrans.position.y, myTrans.position.z);
				if (myTrans.position.y > startPos.y)
				{
					myTrans.position = new Vector3(myTrans.position.x, startPos.y, myTrans.position.z);
				}
				else if (myTrans.position.y < -1f)
				{
					myTrans.position = new Vector3(myTrans.position.x, -1f, myTrans.position.z);
				}
			}
		}
	}
}
