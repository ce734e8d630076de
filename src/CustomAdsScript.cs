/*
 * Switches the intro screens. Closing the ad hides the video, backdrop and ad canvas and shows the
 * instructions. Starting VR swaps the instruction camera for both GVR objects. The download button
 * opens a store listing through Application.OpenURL.
 */
using UnityEngine;

public class CustomAdsScript : MonoBehaviour {

    public GameObject Vidmanager;
    public GameObject BackGround;
    public GameObject CanvasAds;
    public GameObject Instructionscreen;
    public GameObject InstructionCam;
    public ScareElements SE;
    public GameObject GVR_1, GVR_2;
	// Use this for initialization
	void Start () {
	
	}

    /// <summary>
    /// ScareElements also calls this on a restart and through CloseAds, so the instruction screen
    /// appears in both cases.
    /// </summary>
    public void CloseButtonClicked()
    {
        Vidmanager.SetActive(false);
        BackGround.SetActive(false);
        CanvasAds.SetActive(false);
        Instructionscreen.SetActive(true);
      

    }

    public void StartVRCam()
    {
        InstructionCam.SetActive(false);
        GVR_1.SetActive(true);
        GVR_2.SetActive(true);
    }

    public void DownloadButtonClicked()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.alranor.horrorvrgame");
    }
}
