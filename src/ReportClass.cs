/*
 * Static reporting helpers: achievements are saved to PlayerPrefs as "yes" and event names are
 * passed to Muneris.LogEvent.
 */
using UnityEngine;

public class ReportClass : MonoBehaviour {
	
	public static bool isGameCircleReady = false;
	
	public static void ReportScore(string leaderboard, int score) {
		if(isGameCircleReady) {
		}
	}
	
	public static void ReportAchievement(string achievement) {
		
		PlayerPrefs.SetString(achievement, "yes");
		if(isGameCircleReady) {
		}
	}
	
	public static void FlurryLogEvent(string evt) {
		Muneris.LogEvent(evt);
	}
}
