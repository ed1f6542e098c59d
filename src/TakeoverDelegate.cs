/// <summary>
/// Takeover listener that logs load failure, load completion and dismissal, and always lets a
/// takeover be shown.
/// </summary>
class TakeoverDelegate : Muneris.TakeoverListener {
	public void DidFailedToLoadTakeover() {
		UnityEngine.Debug.LogError ("Takeover load has failed");
	}

	public void DidFinishedLoadingTakeover() {
		UnityEngine.Debug.Log ("Takeover has finished loading");
	}

	public void OnDismissTakeover() {
		UnityEngine.Debug.Log ("Takeover has been dismissed");
	}

	public bool ShouldShowTakeover() {
		return true;
	}
}
