/*
 * Drives a fresh ride scene through the engine's frames in each test, acting for the camera paths,
 * the ad service and the player's gaze. Messages go to the GameManager object, ad callbacks are
 * raised directly, and looks turn both rays at a named target. Time moves only through Engine.Play
 * at twenty frames a second, so a delay is checked from both sides: a step just short of it, then
 * a frame or two past it. Checks read object state and the report lines in Engine.lines.
 */
using UnityEngine;
using Xunit;

// The engine and the scripts keep static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RideTests {
    Scene scene;
    ScareElements se;

    /// <summary>
    /// xUnit builds a new instance for each test, so this constructor is the per-test setup.
    /// Engine.Clear comes first so the previous test's objects and pending coroutines get no frames
    /// here.
    /// </summary>
    public RideTests() {
        Engine.Clear();
        ScareElements.PlayHitOnce = ScareElements.GameRestarted = false;
        CallbackTest.IsAdLoaded = CameraPathAnimator.abc = false;
        Load();
    }

    void Load() {
        scene = new Scene();
        se = scene.se;
        // One frame runs each behaviour's Start, as the example program does before its first
        // step.
        Engine.Play(Engine.frameTime);
    }

    static bool Saw(string text) {
        return Engine.lines.Exists(line => line.Contains(text));
    }

    void Send(string method) {
        se.gameObject.SendMessage(method);
    }

    // The player looks at the named object for one frame, then up at nothing.
    void Glance(string name) {
        scene.Look(name);
        Engine.Play(Engine.frameTime);
        // Pointing the rays straight up misses every target, since all of them lie at y = 0 and z
        // = 10, so later frames hit nothing.
        se.Raycastplaycamera.transform.forward = se.RaycastOriginHandObject.transform.forward = new Vector3(0f, 1f, 0f);
    }

    [Fact]
    public void AdCallbacksPauseThePlaySceneUntilASecondAfterASkipOrAReward() {
        var music = se.playSceneCamera.GetComponent<AudioSource>();
        scene.cube.OnAdLoaded();
        Assert.True(CallbackTest.IsAdLoaded);
        // The same pause and restore is checked once after a skip and once after a reward.
        foreach (var end in new System.Action[] { () => scene.cube.OnSkipClicked(0), scene.cube.OnRewardFinished }) {
            scene.cube.OnVideoStart();
            Assert.False(music.enabled || se.TheBet.activeSelf || se.playBtn.activeSelf);
            end();
            // 0.95 s is 19 frames, just short of one second; the next two frames pass it.
            Engine.Play(0.95);
            Assert.False(se.playBtn.activeSelf);
            Engine.Play(0.1);
            Assert.True(music.enabled && se.TheBet.activeSelf && se.playBtn.activeSelf);
        }
        scene.cube.OnCubeGazeEnter(0);
        scene.cube.OnCubeGazeExit(0);
        Assert.True(Saw("Callback: Gaze started") && Saw("Callback: Gaze ended"));
    }

    [Fact]
    public void TheAdScreenClosesToTheInstructionsThenToTheVRCameras() {
        var ads = se.customAds;
        Send("CloseAds");
        Assert.False(ads.Vidmanager.activeSelf || ads.BackGround.activeSelf || ads.CanvasAds.activeSelf);
        Assert.True(ads.Instructionscreen.activeSelf);
        Send("closeInstructionPanel");
        Assert.False(ads.InstructionCam.activeSelf || se.InstructionCanvas.activeSelf);
        Assert.True(ads.GVR_1.activeSelf && ads.GVR_2.activeSelf && se.playSceneCamera.activeSelf);
        Send("DownloadButtonClicked");
        Assert.True(Saw("open URL https://play.google.com/store/apps/details?id="));
    }

    [Fact]
    public void AFailedAdLoadShowsThePlayButtonOnce() {
        se.Ads_LoadedFail = true;
        Engine.Play(Engine.frameTime);
        Assert.False(se.ads.activeSelf);
        Assert.True(se.playBtn.activeSelf && se.TheBet.activeSelf && se.loader.gameObject.activeSelf);
        // Switching the loader off and playing one more frame shows that the failure path does not
        // show it a second time.
        se.loader.gameObject.SetActive(false);
        Engine.Play(Engine.frameTime);
        Assert.False(se.loader.gameObject.activeSelf);
    }

    [Fact]
    public void LookingAtPlayStartsTheRideFiveSecondsAndAQuarterLater() {
        // closeInstructionPanel is sent first; the ad-screen test shows that it turns the play
        // scene camera on.
        Send("closeInstructionPanel");
        Glance("play");
        Assert.Same(se.PlayRedTexture, se.playBtn.GetComponent<MeshRenderer>().material.mainTexture);
        Assert.True(Saw("loader fill True"));
        // 103 frames leave the ride not yet started; two more frames start it.
        Engine.Play(5.15);
        Assert.False(se.playSceneCamera.activeSelf || se.MainGameCamera.activeSelf);
        Engine.Play(0.1);
        Assert.True(se.MainGameCamera.activeSelf && se.cameraPath1.activeSelf && se.jeep.activeSelf);
        Assert.True(Saw("jeep2sound plays"));
    }

    [Fact]
    public void LookingAtUnplayCancelsTheStartOnlyAfterPlay() {
        Glance("Unplay");
        // Neither the first frame nor a look at Unplay before play reports anything.
        Assert.Empty(Engine.lines);
        Glance("play");
        Engine.Play(2);
        Glance("Unplay");
        Assert.True(Saw("loader fill False"));
        Engine.Play(6);
        Assert.False(se.MainGameCamera.activeSelf);
    }

    [Fact]
    public void ARestartGoesStraightIntoTheRide() {
        // This follows the example program's restart step: the flag is set before the old scene is
        // dropped and a new one is loaded.
        ScareElements.GameRestarted = true;
        Engine.Clear();
        Load();
        Assert.False(se.InstructionCanvas.activeSelf || se.InstructionCamera.activeSelf || se.customAds.CanvasAds.activeSelf);
        Assert.True(se.MainGameCamera.activeSelf && se.cameraPath1.activeSelf && se.jeep.activeSelf);
    }

    [Fact]
    public void TheEntranceFlashesTheLightningThenShowsTheHand() {
        var lightning = lightningStorm.instance.lightning;
        Send("showHand");
        Assert.True(se.thunderOnentrance.enabled && lightning.activeSelf);
        Engine.Play(0.95);
        // Three flashes of 0.1 s on and 0.2 s off leave the lightning off well before 0.95 s,
        // while the hand is still hidden.
        Assert.False(lightning.activeSelf || se.flashlightAndHand.activeSelf);
        Engine.Play(0.1);
        Assert.True(se.flashlightAndHand.activeSelf && Saw("flashlightAndHand plays torchanim"));
        Assert.Equal(1.5f, se.flashlightAndHand.GetComponent<Animation>()["torchanim"].speed);
        Engine.Play(2);
        Assert.True(Saw("flashlightAndHand plays walkhands") && se.torchSpotlight.activeSelf);
        Assert.False(se.thunderOnentrance.enabled);
    }

    [Fact]
    public void LookScaresWaitForTheFlag() {
        Send("SwingsSound");
        // SwingsSound turns swingsrightside on, and enabling the collider makes Swings hittable,
        // so all five targets can be hit. The lines are cleared so that only what the glances
        // report counts.
        se.Swing.GetComponent<BoxCollider>().enabled = true;
        Engine.lines.Clear();
        foreach (var name in new[] { "GraveCat", "chucky rigged", "WellBats", "swingsrightside", "Swings" }) Glance(name);
        // With CameraPathAnimator.abc still false from setup, no glance changes anything.
        Assert.Empty(Engine.lines);
    }

    [Fact]
    public void TheGraveCatClearsTheFlagAndJumps() {
        var listener = se.gvrsoundlistener.GetComponent<GvrAudioListener>();
        // StopCameraAnimation comes before each look scare in these tests, and each scare is then
        // checked to have cleared CameraPathAnimator.abc.
        Send("ShakeGrave");
        Send("StopCameraAnimation");
        Glance("GraveCat");
        Assert.True(se.ScareCat.activeSelf && se.heartbeat.enabled && !CameraPathAnimator.abc);
        Engine.Play(1);
        Assert.False(CameraPathAnimator.abc || se.gravewispersSound.enabled);
        // ShakeGrave set the gain to -10, as CameraPathEventsDriveTheRide checks; one second after
        // the cat it is back to 0.
        Assert.Equal(0, listener.globalGainDb);
    }

    [Fact]
    public void TheSkullShowsForASplitSecondThenTheHandRuns() {
        var face = se.skull.transform.GetChild(0).gameObject;
        Send("showSkull");
        Engine.Play(1);
        Assert.True(se.GhostPng.activeSelf && se.whispers.enabled);
        // Look without Glance keeps the rays on chucky rigged for every later frame.
        scene.Look("chucky rigged");
        Engine.Play(Engine.frameTime);
        Assert.False(se.GhostPng.activeSelf || se.whispers.enabled);
        Assert.True(se.chucky.enabled && face.activeSelf);
        // 0.8 s is 16 frames and the face is still on; two frames later it is off, but the hand
        // has not run yet.
        Engine.Play(0.8);
        Assert.True(face.activeSelf);
        Engine.Play(0.1);
        Assert.False(face.activeSelf || Saw("runhands"));
        Engine.Play(0.1);
        Assert.True(Saw("flashlightAndHand plays runhands") && se.footSteps.enabled);
        Assert.False(CameraPathAnimator.abc);
        // Over the 21 frames the gaze stays on the target, only one report ends in " skull".
        Assert.Single(Engine.lines.FindAll(line => line.EndsWith(" skull")));
    }

    [Fact]
    public void TheBatsFlyHalfASecondAfterTheWell() {
        Send("StopCameraAnimation");
        Glance("WellBats");
        Assert.False(CameraPathAnimator.abc || se.bats.activeSelf);
        Engine.Play(0.5);
        Assert.True(se.bats.activeSelf);
    }

    [Theory, InlineData(true), InlineData(false)]
    public void TheSwingsScareComesOnALookOrAfterFiveSeconds(bool lookAtTheSwings) {
        Send("SwingsSound");
        Send("StopCameraAnimation");
        Glance("swingsrightside");
        Assert.True(se.Swing.GetComponent<BoxCollider>().enabled && se.swings.enabled && se.swingskids.enabled);
        if (lookAtTheSwings) Glance("Swings"); else Engine.Play(5);
        Assert.False(se.swings.enabled || CameraPathAnimator.abc);
        Assert.True(se.GirlLaughAtSwings.enabled && se.FogParticleEffect.activeSelf && se.heartbeat.loop);
        Assert.Equal(1.4f, se.heartbeat.pitch);
        Assert.True(Saw("handTorch trigger torchRun"));
    }

    [Fact]
    public void CameraPathEventsDriveTheRide() {
        Send("ShakeGrave");
        Assert.Equal(-10, se.gvrsoundlistener.GetComponent<GvrAudioListener>().globalGainDb);
        Assert.True(Saw("grave1 trigger shakegrave") && se.graveSound.enabled && se.gravewispersSound.enabled);
        Send("opendoor");
        Assert.True(se.door.enabled && Saw("MansionDoor trigger halfopen"));
        Send("JumpSound");
        Send("WaitForDialogues");
        // From here the clock is counted from this point: one second, then 4.2, 9.9 and 10 seconds
        // in.
        Assert.True(se.footSteps.enabled && CameraPathAnimator.abc);
        Engine.Play(1);
        Assert.True(Saw("MansionDoor trigger fullopen"));
        Assert.False(se.footSteps.enabled);
        Assert.Same(se.walk, se.footSteps.clip);
        Engine.Play(3.2);
        Assert.False(se.graveSound.enabled);
        Assert.True(Saw("handTorch trigger Fliker"));
        Engine.Play(5.7);
        Assert.True(CameraPathAnimator.abc);
        Engine.Play(0.1);
        // CameraPathAnimator.abc clears between 9.9 and 10 seconds after WaitForDialogues.
        Assert.False(CameraPathAnimator.abc);

        Send("playerInjeep");
        Send("JeepGo");
        Send("SwingsSound");
        Assert.False(se.jeep.activeSelf);
        Assert.True(se.cameraPath3.activeSelf && se.JeepPath.activeSelf && se.JeepPath2.activeSelf && se.swingsRightSide.activeSelf);
        Send("startDialogues");
        Assert.True(se._GVRHead.trackRotation && se._GVRHead.trackPosition && se.dialogueSound.enabled);
        se._GVRHead.trackRotation = se._GVRHead.trackPosition = false;
        Send("ActivateCameraRotation");
        Assert.True(se._GVRHead.trackRotation && se._GVRHead.trackPosition);
        Send("loadnextlevel");
        Assert.True(Saw("load level 1"));
    }
}
