// A plain stand-in for the ADVR ad SDK, an ad service that is not rebuilt: no ads are served here.
// It holds the callbacks that the scripts subscribe to; whoever plays the SDK's part raises them.
using System;
using UnityEngine;

public class AdvrEventSystem : MonoBehaviour {
    public Action<long> OnSkipClicked, OnCubeGazeEnter, OnCubeGazeExit;
    public Action OnRewardFinished, OnVideoStart, OnAdLoaded;
}
