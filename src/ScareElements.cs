/*
 * Drives the scene from the ad and instruction screens into a scripted horror ride, using two rays
 * cast from camera objects every frame. The ray from the play camera starts or cancels a delayed
 * switch to the main game camera. The ray from the hand object fires scares when it hits objects
 * with certain names. Scare triggers are gated by the static CameraPathAnimator.abc flag, which
 * showSkull, StopCameraAnimation and WaitForDialogues set and most triggers clear, so a scare
 * fires once per arming. The static instance, GameRestarted and PlayHitOnce fields let other
 * scripts reach this object and keep their values across a scene reload.
 */
using UnityEngine;
using System.Collections;

public class ScareElements : MonoBehaviour {

    public GvrHead _GVRHead;
    public CustomAdsScript _CustomAdsScript;

    public GameObject ads;
    public GameObject TheBet;
    public CustomAdsScript customAds;
    public GameObject gvrMain;
    public GameObject gvrsoundlistener;
    public GameObject skull;
    public GameObject torchSpotlight;
    public GameObject flashlightAndHand;
    public GameObject GhostPng;
    public GameObject bats;
    public GameObject Swing;
    public GameObject FogParticleEffect;
    public GameObject ScareCat;
    public GameObject RaycastOriginHandObject;
    public GameObject Raycastplaycamera;
    public GameObject playBtn;
    public GameObject MainGameCamera;
    public GameObject playSceneCamera;
    public GameObject cameraPath1;
    public GameObject jeep;
    public GameObject swingsRightSide;
    public GameObject InstructionCanvas;
    public GameObject InstructionCamera;
    public GameObject cameraPath3;

    public GameObject JeepPath;
    public GameObject JeepPath2;
    public bool Ads_LoadedFail;
    /// <summary>
    /// Lets the ad-failure branch in Update run once; after that count stays at 1.
    /// </summary>
    int count;

    public Animator grave1;
    public Animator Jeep;
    public Animator handTorch;
    public Animator MansionDoor;
    public Animator loader;

    public RaycastHit hit;
    public RaycastHit hit1;

    public AudioClip jump;
    public AudioClip walk;
    public AudioClip dialogues;
    public AudioClip heartbeatsound;

    public GvrAudioSource footSteps;
    public GvrAudioSource treeOwl;
    public GvrAudioSource whispers;
    public GvrAudioSource swings;
    public GvrAudioSource swingskids;
    public GvrAudioSource door;
    public GvrAudioSource chucky;
    public GvrAudioSource thunderOnentrance;
    public GvrAudioSource graveSound;
    public GvrAudioSource gravewispersSound;
    public GvrAudioSource GirlLaughAtSwings;
    public GvrAudioSource heartbeat;
    public GvrAudioSource dialogueSound;
    public GvrAudioSource jeep2sound;

    public static ScareElements instance;

    public Texture PlayRedTexture;
    /// <summary>
    /// Static, so it survives a scene reload; when set, Start skips the ads and instructions.
    /// </summary>
    public static bool GameRestarted;
    /// <summary>
    /// True from the moment a look at "play" starts StartTheGame until a look at "Unplay" cancels
    /// it.
    /// </summary>
    public static bool PlayHitOnce;
    /// <summary>
    /// Keeps the Unplay branch from running again on every frame once it has cancelled.
    /// </summary>
    bool unPlay;
    public float timmer=1f;

    /// <summary>
    /// Awake runs before any Start in the scene, so other scripts can use ScareElements.instance
    /// from their own Start.
    /// </summary>
    void Awake(){
        instance = this;
    }
    // Use this for initialization
    void Start () {
        // After a restart this closes the ad screen and sets the cameras the way StartTheGame
        // leaves them, so the ride begins at once.
        if (GameRestarted) {
            _CustomAdsScript.CloseButtonClicked();
            InstructionCamera.SetActive (false);
            playSceneCamera.SetActive (false);
            InstructionCanvas.SetActive (false);
            MainGameCamera.SetActive (true);
            cameraPath1.SetActive (true);
            jeep.SetActive (true);

        }
	}

    /// <summary>
    /// Mutes the play camera's AudioSource and hides the bet and play button while an ad runs;
    /// StopWatchingAds reverses these same three changes.
    /// </summary>
    public void WatchingAds()
    {

        playSceneCamera.GetComponent<AudioSource>().enabled = false;
        TheBet.SetActive(false);
        playBtn.SetActive(false);
    }

    public void StopWatchingAds()
    {

        playSceneCamera.GetComponent<AudioSource>().enabled = true;
        TheBet.SetActive(true);
        playBtn.SetActive(true);
    }

    public void CloseAds()
    {
        _CustomAdsScript.CloseButtonClicked();
    }
	// Update is called once per frame
	void Update () {
        

        // Ads_LoadedFail stays true, so without the count check this would run on every frame.
        if (count == 0 && Ads_LoadedFail)
        {
            count++;
            ads.SetActive(false);
            playBtn.SetActive(true);
            TheBet.SetActive(true);
            loader.gameObject.SetActive(true);
        }
       

        // DrawLine draws only in the editor's Scene view; these two lines follow the rays cast
        // below.
        Debug.DrawLine(RaycastOriginHandObject.transform.position, RaycastOriginHandObject.transform.position + RaycastOriginHandObject.transform.forward * 300);

        Debug.DrawLine(Raycastplaycamera.transform.position, Raycastplaycamera.transform.position + Raycastplaycamera.transform.forward * 300);
        // This ray has no length limit. While PlayHitOnce is set, further looks at "play" do
        // nothing. Note that StopAllCoroutines in the Unplay branch stops every coroutine on this
        // component, not only StartTheGame.
        if (Physics.Raycast(Raycastplaycamera.transform.position, Raycastplaycamera.transform.forward, out hit1))
        {
            if (hit1.transform.name == "play" && PlayHitOnce != true)
            {
                playBtn.GetComponent<MeshRenderer>().material.mainTexture = PlayRedTexture;
                loader.SetBool("fill", true);
                PlayHitOnce = true;
                unPlay = false;
                StartCoroutine(StartTheGame());

            }
            else if (hit1.transform.name == "Unplay" && PlayHitOnce == true && unPlay == false)
            {
                playBtn.GetComponent<MeshRenderer>().material.mainTexture = PlayRedTexture;
                loader.SetBool("fill", false);
                PlayHitOnce = false;
                unPlay = true;
                StopAllCoroutines();
            }
        }
        
        // The hand ray reaches 50 units; each branch matches the hit object's name exactly and
        // also needs abc to be true.
        if (Physics.Raycast (RaycastOriginHandObject.transform.position, RaycastOriginHandObject.transform.forward, out hit, 50f)) 
		{
            // abc is not cleared here; the swing scare itself runs when the ray reaches "Swings"
            // or when cudntlookatswings finds the flags unchanged five seconds later.
            if (hit.transform.name == "swingsrightside" && CameraPathAnimator.abc==true) {
                swings.gameObject.transform.GetComponentInParent<BoxCollider> ().enabled = true;
                FogParticleEffect.SetActive (false);
                swings.enabled=true;
                swingskids.enabled = true;
                
                StartCoroutine(cudntlookatswings());
            }
            // Hides the ghost and swaps the whispers for the doll and owl sounds;
            // SkullAfterEffects clears abc before its first wait.
            if (hit.transform.name == "chucky rigged" && CameraPathAnimator.abc==true) {
                GhostPng.SetActive (false);
                whispers.enabled=false;
                chucky.enabled = true;
                treeOwl.enabled = true;
                   StartCoroutine( SkullAfterEffects());
			}
            if (hit.transform.name == "GraveCat" && CameraPathAnimator.abc == true) {
                    // GraveCatJump clears the flag before its first wait, so this starts only once
                    // per arming.
                    StartCoroutine( GraveCatJump());
               

            }
            // SetBatsFree clears abc at once and shows the bats half a second later; the footsteps
            // resume right away.
            if (hit.transform.name == "WellBats" && CameraPathAnimator.abc == true) {

                    StartCoroutine( SetBatsFree());
                    footsteps();
			}
			// Restores the listener gain to 0 dB, replaces the swing sounds with the laugh, brings
			// back the fog and disarms abc. It then starts faster footsteps at pitch 1.6 and a
			// looping heartbeat at pitch 1.4, and plays the running torch hand.
			if (hit.transform.name == "Swings" && CameraPathAnimator.abc == true) {
                    gvrsoundlistener.GetComponent<GvrAudioListener>().globalGainDb=0;
                    swings.enabled = false;
                    swingskids.enabled = false;
                    GirlLaughAtSwings.enabled = true;
                    Swing.GetComponent<Animation>().Stop();
                    FogParticleEffect.SetActive(true);
                    CameraPathAnimator.abc=false;
                    footSteps.pitch = 1.6f;
                    footsteps();
                    heartbeat.pitch = 1.4f;
                    heartbeat.loop=true;
                    heartbeat.Play();
                handTorch.SetTrigger("torchRun");
			}

		}

    	
    }

    /// <summary>
    /// Fallback for the right-side swings. After 5 seconds it plays the same scare as the "Swings"
    /// branch in Update, but only if abc is still true and swings is still enabled, both of which
    /// that branch would have changed.
    /// </summary>
    IEnumerator cudntlookatswings()
    {
        yield return new WaitForSeconds(5);
        if (CameraPathAnimator.abc == true && swings.enabled==true)
        {
            {
                gvrsoundlistener.GetComponent<GvrAudioListener>().globalGainDb = 0;
                swings.enabled = false;
                swingskids.enabled = false;
                GirlLaughAtSwings.enabled = true;
                Swing.GetComponent<Animation>().Stop();
                FogParticleEffect.SetActive(true);
                CameraPathAnimator.abc = false;
                footSteps.pitch = 1.6f;
                footsteps();
                heartbeat.pitch = 1.4f;
                heartbeat.loop = true;
                heartbeat.Play();
                handTorch.SetTrigger("torchRun");
            }
        }
    }

    /// <summary>
    /// If a look at "Unplay" stops this within the first 5 seconds, none of the cameras change.
    /// </summary>
    IEnumerator StartTheGame()
    {
        yield return new WaitForSeconds(5);
        playSceneCamera.SetActive(false);
        yield return new WaitForSeconds(0.25f);
        MainGameCamera.SetActive(true);
        cameraPath1.SetActive(true);
        jeep.SetActive(true);
        jeep2sound.Play();
        Debug.Log("jeep active");
    }

    /// <summary>
    /// Starts the GVR cameras through CustomAdsScript and hands the view from the instruction
    /// screen to the play camera.
    /// </summary>
    public void closeInstructionPanel()
    {
        _CustomAdsScript.StartVRCam();
        playSceneCamera.SetActive(true);
        InstructionCanvas.SetActive(false);
      
    }

    /// <summary>
    /// The torchanim wait uses the clip's unscaled length minus 1 second. For a 3-second clip that
    /// is 2 seconds, which is also how long the clip takes at speed 1.5. After that wait walkhands
    /// plays and the spotlight turns on.
    /// </summary>
    IEnumerator showHand()
    {
        thunderOnentrance.enabled=true;
        StartCoroutine(lightningStorm.instance.thunderStorm());
        yield return new WaitForSeconds(1f);
        flashlightAndHand.SetActive(true);
        flashlightAndHand.GetComponent<Animation>()["torchanim"].speed = 1.5f;
        flashlightAndHand.GetComponent<Animation>().Play("torchanim");
        yield return new WaitForSeconds(flashlightAndHand.GetComponent<Animation>().GetClip("torchanim").length - 1f);
        flashlightAndHand.GetComponent<Animation>()["torchanim"].speed=0.75f;
        flashlightAndHand.GetComponent<Animation>().Play("walkhands");
        torchSpotlight.SetActive(true);
        thunderOnentrance.enabled=false;
        Debug.Log("showHands");

    }

   /// <summary>
   /// Arms abc and silences the footsteps, then shows the ghost and whispers a second later; the
   /// chucky branch in Update depends on this arming.
   /// </summary>
   public void showSkull() {
		footSteps.enabled=false;
        CameraPathAnimator.abc = true;
        StartCoroutine(showGhostOnoff());
	}

    IEnumerator showGhostOnoff() {
        yield return new WaitForSeconds(1f);
        whispers.enabled = true;
        GhostPng.SetActive(true);
    }

    /// <summary>
    /// Shows the skull's first child for 0.85 s, waits 0.15 s more, then starts the footsteps and
    /// the running hand, one second in total.
    /// </summary>
    IEnumerator SkullAfterEffects() {
        CameraPathAnimator.abc = false;
        treeOwl.enabled=false;
        skull.transform.GetChild(0).gameObject.SetActive(true);
        Debug.Log("skull");
        yield return new WaitForSeconds(0.85f);
        skull.transform.GetChild(0).gameObject.SetActive(false);
        yield return new WaitForSeconds(0.15f);
        footsteps ();
        torchRun();
    }

    IEnumerator  SetBatsFree(){
        CameraPathAnimator.abc = false;
        yield return new WaitForSeconds(0.5f);
        
        bats.SetActive(true);
    }

    IEnumerator  GraveCatJump()
    {
        CameraPathAnimator.abc=false;
        ScareCat.SetActive(true);
        heartbeat.enabled=true;
        // After one second it turns off the grave whispers and restores the listener gain that
        // ShakeGrave lowered to -10 dB.
        yield return new WaitForSeconds(1f);
    
        gravewispersSound.enabled = false;
        gvrsoundlistener.GetComponent<GvrAudioListener>().globalGainDb = 0;
        footsteps();
        heartbeat.clip = heartbeatsound;
    }


    /// <summary>
    /// Arms abc and stops the footsteps until a scare trigger calls footsteps again.
    /// </summary>
    public void StopCameraAnimation(){
        CameraPathAnimator.abc = true;
        Debug.Log("foot");
        footSteps.enabled=false;
    }

    /// <summary>
    /// Lowers the listener gain to -10 dB while the grave shakes; GraveCatJump and the swing scare
    /// set it back to 0. After 4.15 seconds the grave sound stops and the torch flickers.
    /// </summary>
    IEnumerator  ShakeGrave(){
        gvrsoundlistener.GetComponent<GvrAudioListener>().globalGainDb = -10;
        grave1.SetTrigger ("shakegrave");
        graveSound.enabled=true;
        gravewispersSound.enabled = true;
        yield return new WaitForSeconds(4.15f);
        graveSound.enabled = false;
        handTorch.SetTrigger("Fliker");
    }

    public void torchRun(){
        flashlightAndHand.GetComponent<Animation>().Play("runhands");

    }

	public void JeepGo(){
		JeepPath2.SetActive(true);
	}

    public void ActivateCameraRotation() {
        _GVRHead.trackRotation = true;
        _GVRHead.trackPosition = true;
    }

	/// <summary>
	/// Loads the scene at build index 1.
	/// </summary>
	public void loadnextlevel(){
		Application.LoadLevel(1);
	}

    /// <summary>
    /// Stops the footsteps and plays the door sound, then fires halfopen and fullopen one second
    /// apart.
    /// </summary>
    public IEnumerator opendoor()
    {
        footSteps.enabled=false;
        door.enabled = true;
        MansionDoor.SetTrigger("halfopen");
        yield return new WaitForSeconds(1f);
        MansionDoor.SetTrigger("fullopen");
    }

    public void footsteps(){
        footSteps.enabled=true;
    }

	/// <summary>
	/// Plays the current footstep clip for half a second, then sets the clip to walk for later
	/// footsteps calls.
	/// </summary>
	IEnumerator JumpSound(){
        footSteps.enabled = true;
		
		yield return new WaitForSeconds (0.5f);
        footSteps.enabled = false;
		footSteps.clip = walk;


	}


    /// <summary>
    /// Turns on the same head tracking as ActivateCameraRotation and also enables the dialogue
    /// source.
    /// </summary>
    public void startDialogues() {
		_GVRHead.trackRotation = true;
		_GVRHead.trackPosition = true;
        dialogueSound.enabled=true;
    }

    /// <summary>
    /// Keeps abc armed until 30 seconds before the dialogue clip's length has passed, then disarms
    /// it; a 90-second clip, for example, gives a 60-second window.
    /// </summary>
    public IEnumerator WaitForDialogues()
    {
        
        CameraPathAnimator.abc = true;
		yield return new WaitForSeconds(dialogues.length - 30f);
        CameraPathAnimator.abc = false;
	}


	/// <summary>
	/// Hides the jeep and starts the third camera path and the jeep's path.
	/// </summary>
	public void playerInjeep(){
		jeep.SetActive (false);
		cameraPath3.SetActive (true);
		JeepPath.SetActive (true);

	}

	public void SwingsSound(){
		swingsRightSide.SetActive (true);
	}
}
