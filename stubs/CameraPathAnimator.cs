// A plain stand-in for the Camera Path Animator asset: only the flag that the scripts arm and clear.
// The paths' events are sent by the start.
using UnityEngine;

public class CameraPathAnimator : MonoBehaviour {
    public static bool abc;
}
