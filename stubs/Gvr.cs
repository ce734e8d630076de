// A plain stand-in for the Google VR SDK's head tracking and spatial audio, which need a headset and an
// audio renderer: the components hold what the scripts set, and a source reports that it plays.
using UnityEngine;

public class GvrHead : MonoBehaviour {
    public bool trackRotation;
    public bool trackPosition;
}

public class GvrAudioListener : MonoBehaviour {
    public float globalGainDb;
}

public class GvrAudioSource : MonoBehaviour {
    public AudioClip clip;
    public bool loop;
    public float pitch = 1f;

    public void Play() {
        Engine.Report(name + " plays");
    }
}
