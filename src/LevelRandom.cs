/*
 * While InGame.running is set, spawns random obstacles ahead of the player and leapfrogs two
 * background pieces forward. The next spawn position, obstZ, grows by each obstacle's width and
 * padding plus a global gap. That gap shrinks with every spawn, so obstacles bunch up over time,
 * and easy scenes start with a wider gap and a higher floor.
 */
using UnityEngine;

public class LevelRandom : MonoBehaviour {
	
	public GameObject[] commonObstaclePrefabs;
	public GameObject[] uncommonObstaclePrefabs;
	
	GameObject lastObstacle;
	GameObject currentObstacle;
	GameObject obj;

	int obstacleType;
	int lastObstacleType;
	int obstacleCheck;
	
	int obstZ;
	int tubeCount = 1;
	
	ObstPrefs obstaclePrefs;
	
	GameObject ground;
	
	int startLength = 10;
	float obstaclePadding;
	
	GameObject groundPrefab;
	
	Transform[] levelBackgrounds;
	
	public static int currentBg;
	static bool isEasy;
	
	// Functions -----------------------------------

	// Use this for initialization
	void Awake () {
		
		if (Application.loadedLevelName.Contains("Easy")) {
			isEasy = true;
		} else {
			isEasy = false;
		}
		
		levelBackgrounds = new Transform[2];
		levelBackgrounds[0] = GameObject.Find("LevelBackground1").transform;
		levelBackgrounds[1] = GameObject.Find("LevelBackground2").transform;
		
		if (isEasy) {
			obstaclePadding = 7;
		} else {
			obstaclePadding = 2;
		}
		
		currentObstacle = commonObstaclePrefabs[0];
		currentBg = 1;
		
		// obstZ starts at the gap plus startLength, truncated: 17 on easy scenes and 12 otherwise.
		obstZ = obstZ + (int)(obstaclePadding + startLength);
	}
	
	void Update () {
		if (InGame.running) {
			if (GarfieldController.playerTrans.position.z > (levelBackgrounds[currentBg].position.z + 20.0f)) {
				if (currentBg == 0) {
					currentBg = 1;	
				} else {
					currentBg = 0;	
				}
				// Once the player is 20 units past the current background, the other one becomes
				// current and is pushed 48 units further along z.
				levelBackgrounds[currentBg].position = new Vector3(0, 0, levelBackgrounds[currentBg].position.z + 48.0f);				
			}
			
			// A spawn happens once the player is within 20 units of obstZ. The gap then drops by
			// 0.05 and reaches its floor after about 138 spawns on easy scenes and 40 otherwise.
			if (GarfieldController.playerTrans.position.z > (obstZ - 20)) {
				if (isEasy) {
					obstaclePadding = obstaclePadding - 0.05f;
				} else {
					obstaclePadding = obstaclePadding - 0.05f;
				}
				
				if (isEasy) {
					if (obstaclePadding < 0.1f) {
						obstaclePadding = 0.1f;
					}
				} else {
					if (obstaclePadding < 0.0f) {
						obstaclePadding = 0.0f;
					}
				}
					
				PlaceObstacle();
			}
		}
	}
	
	void PlaceObstacle () {
		// Integer Random.Range excludes its upper bound, so values run from 1 to 99 and common
		// prefabs win 80 of 99 draws.
		int randomChance = Random.Range (1, 100);
		if (randomChance <= 80) {
			obstacleType = Random.Range(0,commonObstaclePrefabs.Length);
			currentObstacle = commonObstaclePrefabs[obstacleType];
		} else {
			// Uncommon types are offset by 10 so the repeat check can tell them apart from common
			// indices below 10.
			obstacleType = Random.Range (0, uncommonObstaclePrefabs.Length) + 10;
			currentObstacle = uncommonObstaclePrefabs[obstacleType - 10];
		}
			
		tubeCount++;
		
		CheckObstacleMultiple();
		// CheckObstacleMultiple rerolls from the common list when a type would appear a third time
		// in a row, and the loop repeats until the new pick breaks the run.
		while (obstacleCheck > 1) {
			CheckObstacleMultiple();
		}			
		
		obj = Instantiate(currentObstacle,new Vector3(0,0,0),Quaternion.identity) as GameObject;
		obstaclePrefs = (ObstPrefs)obj.GetComponent("ObstPrefs");
		obj.transform.position = new Vector3(1,0,obstZ + obstaclePrefs.obstOffset);
		obstZ = obstZ + (int)(obstaclePadding + obstaclePrefs.obstPadding + obstaclePrefs.obstWidth);
	}
	
	void CheckObstacleMultiple () {
		if (obstacleType == lastObstacleType) {
			obstacleCheck++;
		} else {
			lastObstacleType = obstacleType;
			obstacleCheck = 0;
		}
		
		if (obstacleCheck > 1) {
			obstacleType = Random.Range(0,commonObstaclePrefabs.Length);
			currentObstacle = commonObstaclePrefabs[obstacleType];
		}
	}
}
