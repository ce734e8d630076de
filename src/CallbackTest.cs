/*
 * Hooks ad events from the AdvrEventSystem at Start and logs each one. It records ad loading in a
 * static flag, tells ScareElements when an ad video starts, and one second after a skip or reward
 * tells it viewing stopped.
 */
using UnityEngine;

public class CallbackTest : MonoBehaviour {

	/// <summary>
	/// Static, so shared by every instance and set only by AdLoadedCallback.
	/// </summary>
	public static bool IsAdLoaded = false;
	public AdvrEventSystem myCube;
	public ScareElements SE;
	void Start(){
		myCube.OnSkipClicked += SkipCallback;
		myCube.OnRewardFinished += RewardCallback;
		myCube.OnCubeGazeEnter += GazeEnterCallback;
		myCube.OnCubeGazeExit += GazeExitCallback;
		myCube.OnVideoStart += VideoStartCallback;
		myCube.OnAdLoaded += AdLoadedCallback;
	}
	// Update is called once per frame
	void Update () {
	}
	private void AdLoadedCallback() {
		Debug.Log("Callback: Ad loaded");
		IsAdLoaded = true;
	}


	private void SkipCallback(long firstInstallTime) {
		Debug.Log("Callback: Skip clicked");
		// Invoke finds videoSkip by its string name, so renaming that method silently stops this
		// delayed call.
		Invoke("videoSkip", 1.0f);
	}

	private void RewardCallback() {
		Debug.Log("Callback: Reward user");
		Invoke("videoSkip", 1.0f);
	}

	private void GazeEnterCallback(long firstGazeTime) {
		Debug.Log ("Callback: Gaze started");

	}

	private void GazeExitCallback(long gazeTime) {
		Debug.Log ("Callback: Gaze ended");
	}


	private void VideoStartCallback() {
		SE.WatchingAds ();
		Debug.Log ("Callback: Video started");
	}
	private void videoSkip(){
		SE.StopWatchingAds ();
	}
}
