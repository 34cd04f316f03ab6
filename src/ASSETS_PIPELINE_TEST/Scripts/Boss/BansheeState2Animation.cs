/// <summary>
/// Animates a boss character each frame by choosing which pre-placed face, crown and hip-wing
/// pieces have their renderers enabled, by cross-fading named clips on a legacy Animation
/// component, and by fading the alpha of a two-part shield. Start finds the sibling BansheeState2
/// component, runs SetStartValues to show the first frame of every piece and hide and depth-align
/// the rest, and runs SetAnimationValues to fill the clip-name table. It then hides the hand
/// lightning and the shield. Update, whenever no clip is playing, cross-fades to the current
/// stage's idle clip and calls BansheeState2.SetIdleState(true), then runs crown flapping, wing
/// flapping, face choice and shield fading. Outside callers steer it through ChangeState,
/// ChangeAnimation, MakeLookToDirection, SetShieldState and MakeShieldBright, which mostly set the
/// fields those per-frame steps read.
/// </summary>
[System.Serializable]
public class BansheeState2Animation : global::UnityEngine.MonoBehaviour
{
    public global::UnityEngine.GameObject Banshee2MainObject;
    public global::UnityEngine.GameObject NormalFace;
    public global::UnityEngine.GameObject TalkingFace1;
    public global::UnityEngine.GameObject TalkingFace2;
    public global::UnityEngine.GameObject AngryFace;
    public global::UnityEngine.GameObject HappyFace;
    public global::UnityEngine.GameObject SideFace;
    public global::UnityEngine.GameObject DownFace;
    public global::UnityEngine.GameObject UpFace;
    /// <summary>
    /// Crown frames per second used while _currentState is below 3; it is turned into a
    /// seconds-per-frame interval as 1 / FPS, so 8 gives 0.125 s. Because the division is in float,
    /// 0 gives an infinite interval and the crown then holds its frame.
    /// </summary>
    public int NormalCrownFPS;
    /// <summary>
    /// Crown frames per second used once _currentState is 3 or more, converted the same way as
    /// NormalCrownFPS.
    /// </summary>
    public int FastCrownFPS;
    /// <summary>
    /// Three crown frames per side; ManageCrownFlapping keeps exactly one frame per side enabled
    /// after its first tick.
    /// </summary>
    public global::UnityEngine.GameObject LeftCrownState1;
    public global::UnityEngine.GameObject RightCrownState1;
    public global::UnityEngine.GameObject LeftCrownState2;
    public global::UnityEngine.GameObject RightCrownState2;
    public global::UnityEngine.GameObject LeftCrownState3;
    public global::UnityEngine.GameObject RightCrownState3;
    /// <summary>
    /// Hip-wing frames in open, transition and closed pairs, stepped by ManageWingsFlapping with
    /// both wings of a pair always switched together.
    /// </summary>
    public global::UnityEngine.GameObject OpenHipWing1;
    public global::UnityEngine.GameObject OpenHipWing2;
    public global::UnityEngine.GameObject TransitionHipWing1;
    public global::UnityEngine.GameObject TransitionHipWing2;
    public global::UnityEngine.GameObject CloseHipWing1;
    public global::UnityEngine.GameObject CloseHipWing2;
    /// <summary>
    /// Hand lightning objects that ChangeAnimation activates only for the light-sphere clips
    /// (indices 3, 11 and 19).
    /// </summary>
    public global::UnityEngine.GameObject LeftHandLightning;
    public global::UnityEngine.GameObject RightHandLightning;
    /// <summary>
    /// Two shield halves that are activated and deactivated together; ManageShield drives both to
    /// the alpha read from UpperShield's material.
    /// </summary>
    public global::UnityEngine.GameObject UpperShield;
    public global::UnityEngine.GameObject LowerShield;
    /// <summary>
    /// Played once per MakeShieldBright call when assigned; if it is left null, no sound is played.
    /// </summary>
    public global::UnityEngine.AudioClip ShieldHitSound;
    /// <summary>
    /// Index into the 25-entry name table, already offset into the current stage's bank by
    /// ChangeAnimation; ManageFaceChange chooses faces from it.
    /// </summary>
    private int _currentAnimation;
    /// <summary>
    /// Boss stage, tested as 1, 2 or 3; it selects the clip bank, the idle clip and the crown frame
    /// rate.
    /// </summary>
    private int _currentState;
    private float _animationTimer;
    private float[] _animationDurations;
    private string[] _animationNames;
    /// <summary>
    /// Facing request read by ManageFaceChange: 0 shows the front face, 1 the mirrored side face,
    /// any other value the side face at its captured scale.
    /// </summary>
    private int _movingToDirection;
    private BansheeState2 _bansheeState;
    private int _currentFace;
    private int _nextFace;
    /// <summary>
    /// Seconds spent in the current timed face sequence; ChangeAnimation resets it so each new clip
    /// starts its face sequence from the beginning.
    /// </summary>
    private float _faceChangeTimer;
    private float _nextFaceChange;
    /// <summary>
    /// SideFace's scale captured in SetStartValues, plus a copy with x negated, so ChangeFace can
    /// mirror the side face without changing its size.
    /// </summary>
    private global::UnityEngine.Vector3 _sideFaceScale;
    private global::UnityEngine.Vector3 _sideFaceNegativeScale;
    /// <summary>
    /// Crown phase 1 to 4; phases 2 and 4 both show frame 2, which makes the displayed frames
    /// ping-pong 1, 2, 3, 2, 1.
    /// </summary>
    private int _currentCrown;
    private int _nextCrown;
    /// <summary>
    /// Seconds since the last crown step, compared against _nextCrownChange, the per-frame interval
    /// in seconds.
    /// </summary>
    private float _crownChangeTimer;
    private float _nextCrownChange;
    /// <summary>
    /// Wing phase 1 to 4, read and advanced by ManageWingsFlapping; which phase follows 1 depends
    /// on _isShielded.
    /// </summary>
    private int _currentWing;
    private int _nextWing;
    /// <summary>
    /// Seconds since the last wing step, compared against a fixed 0.25 s interval set in
    /// SetStartValues.
    /// </summary>
    private float _wingChangeTimer;
    private float _nextWingChange;
    /// <summary>
    /// Read by ManageShield to show or fade out the shield and by ManageWingsFlapping to close or
    /// hold the wings.
    /// </summary>
    private bool _isShielded;
    /// <summary>
    /// Direction of the shield's alpha pulse: 0 fades toward 0.2 and 1 fades toward 0.8.
    /// </summary>
    private int _shieldState;
    /// <summary>
    /// Set by MakeShieldBright; while true and shielded, ManageShield holds full alpha until
    /// _brightTimer reaches 0.5 s.
    /// </summary>
    private bool _doingBrightness;
    private float _brightTimer;

    public BansheeState2Animation()
    {
        // Starting in the rising state means the first shield fades in from the zero alpha Start
        // gives it instead of trying to fade down.
        _shieldState = 1;
    }

    /// <summary>
    /// Records the new stage and recomputes the crown interval; for example FastCrownFPS 12 in
    /// state 3 gives 1/12, about 0.083 s. _crownChangeTimer is not reset here, so if it already
    /// exceeds a shorter new interval, the next crown step happens on the next frame.
    /// </summary>
    public virtual void ChangeState(int newState)
    {
        _currentState = newState;
        float t;
        t = 0;
        // Stages 1 and 2, and any lower value, share the normal crown rate.
        if (_currentState < 3)
        {
            t = NormalCrownFPS;
        }
        else
        {
            t = FastCrownFPS;
        }
        _nextCrownChange = 1 / t;
    }

    /// <summary>
    /// Takes a stage-1 index 0-7 and shifts it into the current stage's bank: stage 2 adds 8 and
    /// stage 3 adds 16, so 3 (LghtSphr1) in stage 3 becomes 19 (LghtSphr3). Indices of 8 or more
    /// pass through unchanged, which is how the transition clips (8, 16), death (24) and the direct
    /// idle indices from DefaultToIdle are reached.
    /// </summary>
    public virtual void ChangeAnimation(int newIndex)
    {
        _currentAnimation = newIndex;
        // Restarts the transition and talking face sequences in ManageFaceChange for the new clip.
        _faceChangeTimer = 0;
        if (_currentState == 2 && _currentAnimation < 8)
        {
            _currentAnimation += 8;
        }
        else
        {
            if (_currentState == 3 && _currentAnimation < 8)
            {
                _currentAnimation += 16;
            }
        }
        // The stage-1 light-sphere clip lights only the left hand; the stage-2 and stage-3
        // versions light both hands; every other clip turns both off.
        if (_currentAnimation == 3)
        {
            if (!LeftHandLightning.activeInHierarchy)
            {
                LeftHandLightning.SetActive(true);
            }
            if (RightHandLightning.activeInHierarchy)
            {
                RightHandLightning.SetActive(false);
            }
        }
        else
        {
            if (_currentAnimation == 11 || _currentAnimation == 19)
            {
                if (!LeftHandLightning.activeInHierarchy)
                {
                    LeftHandLightning.SetActive(true);
                }
                if (!RightHandLightning.activeInHierarchy)
                {
                    RightHandLightning.SetActive(true);
                }
            }
            else
            {
                if (LeftHandLightning.activeInHierarchy)
                {
                    LeftHandLightning.SetActive(false);
                }
                if (RightHandLightning.activeInHierarchy)
                {
                    RightHandLightning.SetActive(false);
                }
            }
        }
        // Needs SetAnimationValues to have run and the index to be 0-24; any other index throws
        // IndexOutOfRangeException before the cross-fade. The name must match a clip on
        // Banshee2MainObject's Animation component, and the blend takes 0.5 s.
        Banshee2MainObject.animation.CrossFade(_animationNames[_currentAnimation], 0.5f);
    }

    /// <summary>
    /// Only stored; ManageFaceChange acts on it just while the current clip is one of the idle,
    /// shield or listed pain clips.
    /// </summary>
    public virtual void MakeLookToDirection(int theDirection)
    {
        _movingToDirection = theDirection;
    }

    /// <summary>
    /// Takes effect gradually: ManageShield fades the shield in or out over later frames, and the
    /// wings close or reopen over the next 0.25 s steps.
    /// </summary>
    public virtual void SetShieldState(bool newState)
    {
        _isShielded = newState;
        global::UnityEngine.Debug.Log("Shield state is now: " + _isShielded.ToString());
    }

    /// <summary>
    /// The flash only shows while _isShielded is true, because ManageShield reads _doingBrightness
    /// only in its shielded branch. The sound plays at this object's position even when no shield
    /// is up.
    /// </summary>
    public virtual void MakeShieldBright()
    {
        _doingBrightness = true;
        if (ShieldHitSound != null)
        {
            global::UnityEngine.AudioSource.PlayClipAtPoint(ShieldHitSound, transform.position);
        }
    }

    /// <summary>
    /// Puts every piece on its first frame and sets stage 1. Each alternate piece gets the z of its
    /// visible counterpart but keeps its own x and y, so swapping renderers never changes draw
    /// depth.
    /// </summary>
    public virtual void SetStartValues()
    {
        float t;
        float actualDistance;
        global::UnityEngine.Vector3 updateFace;
        _currentState = 1;
        if (!NormalFace.renderer.enabled)
        {
            NormalFace.renderer.enabled = true;
        }

        // The same four steps repeat for each hidden face: read NormalFace's z, copy the face's
        // position, replace z, write it back, then disable its renderer.
        actualDistance = NormalFace.transform.position.z;
        updateFace = TalkingFace1.transform.position;
        updateFace.z = actualDistance;
        TalkingFace1.transform.position = updateFace;
        if (TalkingFace1.renderer.enabled)
        {
            TalkingFace1.renderer.enabled = false;
        }

        actualDistance = NormalFace.transform.position.z;
        updateFace = TalkingFace2.transform.position;
        updateFace.z = actualDistance;
        TalkingFace2.transform.position = updateFace;
        if (TalkingFace2.renderer.enabled)
        {
            TalkingFace2.renderer.enabled = false;
        }

        actualDistance = NormalFace.transform.position.z;
        updateFace = AngryFace.transform.position;
        updateFace.z = actualDistance;
        AngryFace.transform.position = updateFace;
        if (AngryFace.renderer.enabled)
        {
            AngryFace.renderer.enabled = false;
        }

        actualDistance = NormalFace.transform.position.z;
        updateFace = HappyFace.transform.position;
        updateFace.z = actualDistance;
        HappyFace.transform.position = updateFace;
        if (HappyFace.renderer.enabled)
        {
            HappyFace.renderer.enabled = false;
        }

        // The scale is captured before any mirroring is applied, so the unmirrored scale stays the
        // one ChangeFace treats as facing right.
        _sideFaceScale = SideFace.transform.localScale;
        _sideFaceNegativeScale = _sideFaceScale;
        _sideFaceNegativeScale.x *= -1;

        actualDistance = NormalFace.transform.position.z;
        updateFace = SideFace.transform.position;
        updateFace.z = actualDistance;
        SideFace.transform.position = updateFace;
        if (SideFace.renderer.enabled)
        {
            SideFace.renderer.enabled = false;
        }

        actualDistance = NormalFace.transform.position.z;
        updateFace = DownFace.transform.position;
        updateFace.z = actualDistance;
        DownFace.transform.position = updateFace;
        if (DownFace.renderer.enabled)
        {
            DownFace.renderer.enabled = false;
        }

        actualDistance = NormalFace.transform.position.z;
        updateFace = UpFace.transform.position;
        updateFace.z = actualDistance;
        UpFace.transform.position = updateFace;
        // UpFace is also lowered 0.5 units in y from its current position, so every call to this
        // method moves it down by another 0.5.
        updateFace = UpFace.transform.position;
        updateFace.y = UpFace.transform.position.y - 0.5f;
        UpFace.transform.position = updateFace;
        if (UpFace.renderer.enabled)
        {
            UpFace.renderer.enabled = false;
        }
        // The crown frames are aligned per side: left frames 2 and 3 take LeftCrownState1's z, and
        // right frames take RightCrownState1's z.
        _currentFace = 1;

        if (!LeftCrownState1.renderer.enabled)
        {
            LeftCrownState1.renderer.enabled = true;
        }
        if (!RightCrownState1.renderer.enabled)
        {
            RightCrownState1.renderer.enabled = true;
        }

        actualDistance = LeftCrownState1.transform.position.z;
        updateFace = LeftCrownState2.transform.position;
        updateFace.z = actualDistance;
        LeftCrownState2.transform.position = updateFace;
        if (LeftCrownState2.renderer.enabled)
        {
            LeftCrownState2.renderer.enabled = false;
        }

        actualDistance = RightCrownState1.transform.position.z;
        updateFace = RightCrownState2.transform.position;
        updateFace.z = actualDistance;
        RightCrownState2.transform.position = updateFace;
        if (RightCrownState2.renderer.enabled)
        {
            RightCrownState2.renderer.enabled = false;
        }

        actualDistance = LeftCrownState1.transform.position.z;
        updateFace = LeftCrownState3.transform.position;
        updateFace.z = actualDistance;
        LeftCrownState3.transform.position = updateFace;
        if (LeftCrownState3.renderer.enabled)
        {
            LeftCrownState3.renderer.enabled = false;
        }

        actualDistance = RightCrownState1.transform.position.z;
        updateFace = RightCrownState3.transform.position;
        updateFace.z = actualDistance;
        RightCrownState3.transform.position = updateFace;
        if (RightCrownState3.renderer.enabled)
        {
            RightCrownState3.renderer.enabled = false;
        }
        _currentCrown = 1;
        // State is reset to 1 above, so the crown always restarts at the normal rate here,
        // whatever ChangeState set before.
        t = NormalCrownFPS;
        _nextCrownChange = 1 / t;

        // The open wings stay visible, the transition wings share their z, and the closed wings
        // sit 1.4 units lower in z; an open wing at z 5 puts its closed frame at 3.6.
        if (!OpenHipWing1.renderer.enabled)
        {
            OpenHipWing1.renderer.enabled = true;
        }
        if (!OpenHipWing2.renderer.enabled)
        {
            OpenHipWing2.renderer.enabled = true;
        }

        actualDistance = OpenHipWing1.transform.position.z;
        updateFace = TransitionHipWing1.transform.position;
        updateFace.z = actualDistance;
        TransitionHipWing1.transform.position = updateFace;
        if (TransitionHipWing1.renderer.enabled)
        {
            TransitionHipWing1.renderer.enabled = false;
        }

        actualDistance = OpenHipWing2.transform.position.z;
        updateFace = TransitionHipWing2.transform.position;
        updateFace.z = actualDistance;
        TransitionHipWing2.transform.position = updateFace;
        if (TransitionHipWing2.renderer.enabled)
        {
            TransitionHipWing2.renderer.enabled = false;
        }

        actualDistance = OpenHipWing1.transform.position.z - 1.4f;
        updateFace = CloseHipWing1.transform.position;
        updateFace.z = actualDistance;
        CloseHipWing1.transform.position = updateFace;
        if (CloseHipWing1.renderer.enabled)
        {
            CloseHipWing1.renderer.enabled = false;
        }

        actualDistance = OpenHipWing2.transform.position.z - 1.4f;
        updateFace = CloseHipWing2.transform.position;
        updateFace.z = actualDistance;
        CloseHipWing2.transform.position = updateFace;
        if (CloseHipWing2.renderer.enabled)
        {
            CloseHipWing2.renderer.enabled = false;
        }
        _currentWing = 1;
        // The wings step at 4 frames per second, a 0.25 s interval that ChangeState does not
        // change.
        t = 4;
        _nextWingChange = 1 / t;
    }

    /// <summary>
    /// Fills parallel 25-entry tables banked by stage: 0 spawn, 1-7 stage-1 clips, 8 the 1-to-2
    /// transition, 9-15 stage-2 clips, 16 the 2-to-3 transition, 17-23 stage-3 clips and 24 death.
    /// ChangeAnimation's +8 and +16 offsets depend on this layout, so an entry moved within a bank
    /// also changes the face and lightning choices keyed to these indices.
    /// </summary>
    public virtual void SetAnimationValues()
    {
        _animationDurations = new float[25];
        _animationNames = new string[25];
        _animationDurations[0] = 1.7f;
        _animationNames[0] = "Bnsh2-Spawn";
        _animationDurations[1] = 1.7f;
        _animationNames[1] = "Bnsh2-Idle1";
        _animationDurations[2] = 1.7f;
        _animationNames[2] = "Bnsh2-Deny1";
        _animationDurations[3] = 1.7f;
        _animationNames[3] = "Bnsh2-LghtSphr1";
        _animationDurations[4] = 1.7f;
        _animationNames[4] = "Bnsh2-DarkMssl1";
        _animationDurations[5] = 1.7f;
        _animationNames[5] = "Bnsh2-SandWall1";
        _animationDurations[6] = 1.7f;
        _animationNames[6] = "Bnsh2-DarkShld1";
        _animationDurations[7] = 1.25f;
        _animationNames[7] = "Bnsh2-Pain1";
        _animationDurations[8] = 1.7f;
        _animationNames[8] = "Bnsh2-Trns1-2";
        _animationDurations[9] = 1.25f;
        _animationNames[9] = "Bnsh2-Idle2";
        _animationDurations[10] = 1.7f;
        _animationNames[10] = "Bnsh2-Deny2";
        _animationDurations[11] = 1.7f;
        _animationNames[11] = "Bnsh2-LghtSphr2";
        _animationDurations[12] = 1.7f;
        _animationNames[12] = "Bnsh2-DarkMssl2";
        _animationDurations[13] = 1.7f;
        _animationNames[13] = "Bnsh2-SandWall2";
        _animationDurations[14] = 1.7f;
        _animationNames[14] = "Bnsh2-DarkShld2";
        _animationDurations[15] = 1.25f;
        _animationNames[15] = "Bnsh2-Pain2";
        _animationDurations[16] = 1.7f;
        _animationNames[16] = "Bnsh2-Trns2-3";
        _animationDurations[17] = 1.25f;
        _animationNames[17] = "Bnsh2-Idle3";
        _animationDurations[18] = 1.7f;
        _animationNames[18] = "Bnsh2-Deny3";
        _animationDurations[19] = 1.7f;
        _animationNames[19] = "Bnsh2-LghtSphr3";
        _animationDurations[20] = 1.7f;
        _animationNames[20] = "Bnsh2-DarkMssl3";
        _animationDurations[21] = 1.7f;
        _animationNames[21] = "Bnsh2-SandWall3";
        _animationDurations[22] = 1.7f;
        _animationNames[22] = "Bnsh2-DarkShld3";
        _animationDurations[23] = 1.25f;
        _animationNames[23] = "Bnsh2-Pain3";
        _animationDurations[24] = 1.7f;
        _animationNames[24] = "Bnsh2-Death";
    }

    /// <summary>
    /// Adds frame time and, once it strictly exceeds the interval, moves one phase and resets the
    /// timer to 0, dropping the excess. With a 0.1 s interval and 0.03 s frames, the timer reads
    /// 0.09 after three frames and 0.12 after the fourth, so the crown steps every fourth frame,
    /// about 0.12 s.
    /// </summary>
    public virtual void ManageCrownFlapping()
    {
        _crownChangeTimer += global::UnityEngine.Time.deltaTime;
        if (!(_crownChangeTimer <= _nextCrownChange))
        {
            // Phase 1 to 2: both sides switch to frame 2 on the way up.
            if (_currentCrown == 1)
            {
                if (LeftCrownState1.renderer.enabled)
                {
                    LeftCrownState1.renderer.enabled = false;
                }
                if (!LeftCrownState2.renderer.enabled)
                {
                    LeftCrownState2.renderer.enabled = true;
                }
                if (LeftCrownState3.renderer.enabled)
                {
                    LeftCrownState3.renderer.enabled = false;
                }
                if (RightCrownState1.renderer.enabled)
                {
                    RightCrownState1.renderer.enabled = false;
                }
                if (!RightCrownState2.renderer.enabled)
                {
                    RightCrownState2.renderer.enabled = true;
                }
                if (RightCrownState3.renderer.enabled)
                {
                    RightCrownState3.renderer.enabled = false;
                }
                _currentCrown = 2;
            }
            else
            {
                // Phase 2 to 3: both sides show frame 3, the far end of the swing.
                if (_currentCrown == 2)
                {
                    if (LeftCrownState1.renderer.enabled)
                    {
                        LeftCrownState1.renderer.enabled = false;
                    }
                    if (LeftCrownState2.renderer.enabled)
                    {
                        LeftCrownState2.renderer.enabled = false;
                    }
                    if (!LeftCrownState3.renderer.enabled)
                    {
                        LeftCrownState3.renderer.enabled = true;
                    }
                    if (RightCrownState1.renderer.enabled)
                    {
                        RightCrownState1.renderer.enabled = false;
                    }
                    if (RightCrownState2.renderer.enabled)
                    {
                        RightCrownState2.renderer.enabled = false;
                    }
                    if (!RightCrownState3.renderer.enabled)
                    {
                        RightCrownState3.renderer.enabled = true;
                    }
                    _currentCrown = 3;
                }
                else
                {
                    // Phase 3 to 4 shows frame 2 again; the separate phase value tells the return
                    // leg apart from the outgoing one.
                    if (_currentCrown == 3)
                    {
                        if (LeftCrownState1.renderer.enabled)
                        {
                            LeftCrownState1.renderer.enabled = false;
                        }
                        if (!LeftCrownState2.renderer.enabled)
                        {
                            LeftCrownState2.renderer.enabled = true;
                        }
                        if (LeftCrownState3.renderer.enabled)
                        {
                            LeftCrownState3.renderer.enabled = false;
                        }
                        if (RightCrownState1.renderer.enabled)
                        {
                            RightCrownState1.renderer.enabled = false;
                        }
                        if (!RightCrownState2.renderer.enabled)
                        {
                            RightCrownState2.renderer.enabled = true;
                        }
                        if (RightCrownState3.renderer.enabled)
                        {
                            RightCrownState3.renderer.enabled = false;
                        }
                        _currentCrown = 4;
                    }
                    else
                    {
                        // Phase 4 to 1 restores frame 1. Any phase value outside 1-4 changes no
                        // renderer, but the timer below still resets.
                        if (_currentCrown == 4)
                        {
                            if (!LeftCrownState1.renderer.enabled)
                            {
                                LeftCrownState1.renderer.enabled = true;
                            }
                            if (LeftCrownState2.renderer.enabled)
                            {
                                LeftCrownState2.renderer.enabled = false;
                            }
                            if (LeftCrownState3.renderer.enabled)
                            {
                                LeftCrownState3.renderer.enabled = false;
                            }
                            if (!RightCrownState1.renderer.enabled)
                            {
                                RightCrownState1.renderer.enabled = true;
                            }
                            if (RightCrownState2.renderer.enabled)
                            {
                                RightCrownState2.renderer.enabled = false;
                            }
                            if (RightCrownState3.renderer.enabled)
                            {
                                RightCrownState3.renderer.enabled = false;
                            }
                            _currentCrown = 1;
                        }
                    }
                }
            }
            _crownChangeTimer = 0;
        }
    }

    /// <summary>
    /// Steps the hip wings every 0.25 s. Unshielded, they alternate open, transition, open.
    /// Shielded, they go open, transition, closed and stay closed; once the shield flag clears,
    /// they pass through transition back to open.
    /// </summary>
    public virtual void ManageWingsFlapping()
    {
        _wingChangeTimer += global::UnityEngine.Time.deltaTime;
        if (!(_wingChangeTimer <= _nextWingChange))
        {
            if (_currentWing == 1)
            {
                if (OpenHipWing1.renderer.enabled)
                {
                    OpenHipWing1.renderer.enabled = false;
                }
                if (OpenHipWing2.renderer.enabled)
                {
                    OpenHipWing2.renderer.enabled = false;
                }
                if (!TransitionHipWing1.renderer.enabled)
                {
                    TransitionHipWing1.renderer.enabled = true;
                }
                if (!TransitionHipWing2.renderer.enabled)
                {
                    TransitionHipWing2.renderer.enabled = true;
                }
                if (CloseHipWing1.renderer.enabled)
                {
                    CloseHipWing1.renderer.enabled = false;
                }
                if (CloseHipWing2.renderer.enabled)
                {
                    CloseHipWing2.renderer.enabled = false;
                }
                // The shield flag is read at this step, so raising the shield while the wings sit
                // at phase 4 still lets them open once more before closing on the next cycle.
                if (_isShielded)
                {
                    _currentWing = 2;
                }
                else
                {
                    _currentWing = 4;
                }
            }
            else
            {
                if (_currentWing == 2)
                {
                    if (OpenHipWing1.renderer.enabled)
                    {
                        OpenHipWing1.renderer.enabled = false;
                    }
                    if (OpenHipWing2.renderer.enabled)
                    {
                        OpenHipWing2.renderer.enabled = false;
                    }
                    if (TransitionHipWing1.renderer.enabled)
                    {
                        TransitionHipWing1.renderer.enabled = false;
                    }
                    if (TransitionHipWing2.renderer.enabled)
                    {
                        TransitionHipWing2.renderer.enabled = false;
                    }
                    if (!CloseHipWing1.renderer.enabled)
                    {
                        CloseHipWing1.renderer.enabled = true;
                    }
                    if (!CloseHipWing2.renderer.enabled)
                    {
                        CloseHipWing2.renderer.enabled = true;
                    }
                    _currentWing = 3;
                }
                else
                {
                    // While shielded, phase 3 matches neither branch, so the wings stay closed and
                    // only the timer resets.
                    if (_currentWing == 3 && !_isShielded)
                    {
                        if (OpenHipWing1.renderer.enabled)
                        {
                            OpenHipWing1.renderer.enabled = false;
                        }
                        if (OpenHipWing2.renderer.enabled)
                        {
                            OpenHipWing2.renderer.enabled = false;
                        }
                        if (!TransitionHipWing1.renderer.enabled)
                        {
                            TransitionHipWing1.renderer.enabled = true;
                        }
                        if (!TransitionHipWing2.renderer.enabled)
                        {
                            TransitionHipWing2.renderer.enabled = true;
                        }
                        if (CloseHipWing1.renderer.enabled)
                        {
                            CloseHipWing1.renderer.enabled = false;
                        }
                        if (CloseHipWing2.renderer.enabled)
                        {
                            CloseHipWing2.renderer.enabled = false;
                        }
                        _currentWing = 4;
                    }
                    else
                    {
                        // Phase 4 reopens the wings and returns to phase 1, where the shield flag
                        // is checked again.
                        if (_currentWing == 4)
                        {
                            if (!OpenHipWing1.renderer.enabled)
                            {
                                OpenHipWing1.renderer.enabled = true;
                            }
                            if (!OpenHipWing2.renderer.enabled)
                            {
                                OpenHipWing2.renderer.enabled = true;
                            }
                            if (TransitionHipWing1.renderer.enabled)
                            {
                                TransitionHipWing1.renderer.enabled = false;
                            }
                            if (TransitionHipWing2.renderer.enabled)
                            {
                                TransitionHipWing2.renderer.enabled = false;
                            }
                            if (CloseHipWing1.renderer.enabled)
                            {
                                CloseHipWing1.renderer.enabled = false;
                            }
                            if (CloseHipWing2.renderer.enabled)
                            {
                                CloseHipWing2.renderer.enabled = false;
                            }
                            _currentWing = 1;
                        }
                    }
                }
            }
            _wingChangeTimer = 0;
        }
    }

    /// <summary>
    /// Enables the renderer for face code newFace and disables all the others: 1 NormalFace, 2
    /// TalkingFace1, 3 TalkingFace2, 4 AngryFace, 5 HappyFace, 6 SideFace, 7 DownFace, 8 UpFace. A
    /// code outside 1-8 hides every face. isRight matters only for code 6. It runs every frame, so
    /// the enabled checks skip writes when a renderer is already in the wanted state.
    /// </summary>
    public virtual void ChangeFace(int newFace, bool isRight)
    {
        if (newFace == 1)
        {
            if (!NormalFace.renderer.enabled)
            {
                NormalFace.renderer.enabled = true;
            }
        }
        else
        {
            if (NormalFace.renderer.enabled)
            {
                NormalFace.renderer.enabled = false;
            }
        }
        if (newFace == 2)
        {
            if (!TalkingFace1.renderer.enabled)
            {
                TalkingFace1.renderer.enabled = true;
            }
        }
        else
        {
            if (TalkingFace1.renderer.enabled)
            {
                TalkingFace1.renderer.enabled = false;
            }
        }
        if (newFace == 3)
        {
            if (!TalkingFace2.renderer.enabled)
            {
                TalkingFace2.renderer.enabled = true;
            }
        }
        else
        {
            if (TalkingFace2.renderer.enabled)
            {
                TalkingFace2.renderer.enabled = false;
            }
        }
        if (newFace == 4)
        {
            if (!AngryFace.renderer.enabled)
            {
                AngryFace.renderer.enabled = true;
            }
        }
        else
        {
            if (AngryFace.renderer.enabled)
            {
                AngryFace.renderer.enabled = false;
            }
        }
        if (newFace == 5)
        {
            if (!HappyFace.renderer.enabled)
            {
                HappyFace.renderer.enabled = true;
            }
        }
        else
        {
            if (HappyFace.renderer.enabled)
            {
                HappyFace.renderer.enabled = false;
            }
        }
        if (newFace == 6)
        {
            if (!SideFace.renderer.enabled)
            {
                SideFace.renderer.enabled = true;
            }
            // true restores the captured scale; false applies the copy with x negated, mirroring
            // the side face horizontally.
            if (isRight)
            {
                SideFace.transform.localScale = _sideFaceScale;
            }
            else
            {
                SideFace.transform.localScale = _sideFaceNegativeScale;
            }
        }
        else
        {
            if (SideFace.renderer.enabled)
            {
                SideFace.renderer.enabled = false;
            }
        }
        if (newFace == 7)
        {
            if (!DownFace.renderer.enabled)
            {
                DownFace.renderer.enabled = true;
            }
        }
        else
        {
            if (DownFace.renderer.enabled)
            {
                DownFace.renderer.enabled = false;
            }
        }
        if (newFace == 8)
        {
            if (!UpFace.renderer.enabled)
            {
                UpFace.renderer.enabled = true;
            }
        }
        else
        {
            if (UpFace.renderer.enabled)
            {
                UpFace.renderer.enabled = false;
            }
        }
    }

    /// <summary>
    /// Chooses the face every frame from the current clip index, in this order of checks: spawn and
    /// stage-1 pain show happy; the idle, shield and listed pain clips follow _movingToDirection;
    /// stage-3 pain and death show angry; the two transitions run a timed look-down-then-up
    /// sequence; every other clip runs a looping talk cycle.
    /// </summary>
    public virtual void ManageFaceChange()
    {
        if (_currentAnimation == 0 || _currentAnimation == 7)
        {
            ChangeFace(5, true);
        }
        else
        {
            // These indices are idle 1, shield 1, idle 2, shield 2, pain 2, idle 3 and shield 3.
            if (_currentAnimation == 1 || _currentAnimation == 6 || _currentAnimation == 9 || _currentAnimation == 14 || _currentAnimation == 15 || _currentAnimation == 17 || _currentAnimation == 22)
            {
                if (_movingToDirection == 0)
                {
                    ChangeFace(1, true);
                }
                else
                {
                    if (_movingToDirection == 1)
                    {
                        ChangeFace(6, false);
                    }
                    else
                    {
                        ChangeFace(6, true);
                    }
                }
            }
            else
            {
                if (_currentAnimation == 23 || _currentAnimation == 24)
                {
                    ChangeFace(4, true);
                }
                else
                {
                    if (_currentAnimation == 8 || _currentAnimation == 16)
                    {
                        // Down face until 0.7 s, normal face until 1.1 s, then up face. The timer
                        // is not reset here, so the up face stays until another clip is started
                        // through ChangeAnimation.
                        _faceChangeTimer += global::UnityEngine.Time.deltaTime;
                        if (!(_faceChangeTimer >= 0.7f))
                        {
                            ChangeFace(7, true);
                        }
                        else
                        {
                            if (!(_faceChangeTimer >= 1.1f))
                            {
                                ChangeFace(1, true);
                            }
                            else
                            {
                                ChangeFace(8, true);
                            }
                        }
                    }
                    else
                    {
                        // The talk cycle uses 0.3 s slots: TalkingFace2, normal, TalkingFace1,
                        // normal. For example, at 0.45 s the normal face shows.
                        _faceChangeTimer += global::UnityEngine.Time.deltaTime;
                        if (!(_faceChangeTimer >= 0.3f))
                        {
                            ChangeFace(3, true);
                        }
                        else
                        {
                            if (!(_faceChangeTimer >= 0.6f))
                            {
                                ChangeFace(1, true);
                            }
                            else
                            {
                                if (!(_faceChangeTimer >= 0.9f))
                                {
                                    ChangeFace(2, true);
                                }
                                else
                                {
                                    if (!(_faceChangeTimer >= 1.2f))
                                    {
                                        ChangeFace(1, true);
                                    }
                                    else
                                    {
                                        // At 1.2 s the timer resets and no face is set on this
                                        // frame, so the normal face from the last slot stays up
                                        // for one more frame before the cycle restarts.
                                        _faceChangeTimer = 0;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Passes the bank's idle index directly: 1, 9 or 17. Since 9 and 17 are at least 8,
    /// ChangeAnimation does not offset them again. Any stage outside 1-3 requests nothing.
    /// </summary>
    public virtual void DefaultToIdle()
    {
        if (_currentState == 1)
        {
            ChangeAnimation(1);
        }
        else
        {
            if (_currentState == 2)
            {
                ChangeAnimation(9);
            }
            else
            {
                if (_currentState == 3)
                {
                    ChangeAnimation(17);
                }
            }
        }
    }

    /// <summary>
    /// Shows and pulses the shield while shielded and fades it out otherwise. Every alpha step is
    /// read from UpperShield's material and written to both halves. Reading renderer.material gives
    /// each renderer its own material instance, so the alpha changes stay on these two objects.
    /// </summary>
    public virtual void ManageShield()
    {
        float shieldAlpha;
        global::UnityEngine.Color shieldColor;
        if (_isShielded)
        {
            if (!UpperShield.activeInHierarchy)
            {
                UpperShield.SetActive(true);
            }
            if (!LowerShield.activeInHierarchy)
            {
                LowerShield.SetActive(true);
            }
            // A flash holds alpha at 1 for 0.5 s, then switches to state 0, so the pulse resumes
            // by falling from 1.0 to 0.2, which takes 1.6 s at 0.5 per second.
            if (_doingBrightness)
            {
                _brightTimer += global::UnityEngine.Time.deltaTime;
                if (!(_brightTimer >= 0.5f))
                {
                    shieldColor = UpperShield.renderer.material.color;
                    shieldColor.a = 1;
                    UpperShield.renderer.material.color = shieldColor;
                    shieldColor = LowerShield.renderer.material.color;
                    shieldColor.a = 1;
                    LowerShield.renderer.material.color = shieldColor;
                }
                else
                {
                    _brightTimer = 0;
                    _doingBrightness = false;
                    _shieldState = 0;
                }
            }
            else
            {
                shieldAlpha = 0;
                // The pulse changes alpha by 0.5 per second between 0.2 and 0.8, clamping at each
                // end and reversing; one leg takes 1.2 s.
                if (_shieldState == 0)
                {
                    shieldAlpha = UpperShield.renderer.material.color.a;
                    shieldAlpha -= global::UnityEngine.Time.deltaTime * 0.5f;
                    if (!(shieldAlpha >= 0.2f))
                    {
                        shieldAlpha = 0.2f;
                        _shieldState = 1;
                    }
                    shieldColor = UpperShield.renderer.material.color;
                    shieldColor.a = shieldAlpha;
                    UpperShield.renderer.material.color = shieldColor;
                    shieldColor = LowerShield.renderer.material.color;
                    shieldColor.a = shieldAlpha;
                    LowerShield.renderer.material.color = shieldColor;
                }
                else
                {
                    if (_shieldState == 1)
                    {
                        shieldAlpha = UpperShield.renderer.material.color.a;
                        shieldAlpha += global::UnityEngine.Time.deltaTime * 0.5f;
                        if (!(shieldAlpha <= 0.8f))
                        {
                            shieldAlpha = 0.8f;
                            _shieldState = 0;
                        }
                        shieldColor = UpperShield.renderer.material.color;
                        shieldColor.a = shieldAlpha;
                        UpperShield.renderer.material.color = shieldColor;
                        shieldColor = LowerShield.renderer.material.color;
                        shieldColor.a = shieldAlpha;
                        LowerShield.renderer.material.color = shieldColor;
                    }
                }
            }
        }
        else
        {
            // Unshielded, the shield fades at 0.5 per second only while UpperShield is still
            // active; from 0.8 it takes 1.6 s.
            if (UpperShield.activeInHierarchy)
            {
                shieldAlpha = UpperShield.renderer.material.color.a;
                shieldAlpha -= global::UnityEngine.Time.deltaTime * 0.5f;
                // At alpha 0 or below, both halves are deactivated and the pulse direction is set
                // to rising, so the next shield fades in from 0.
                if (!(shieldAlpha > 0))
                {
                    shieldAlpha = 0;
                    _shieldState = 1;
                    if (UpperShield.activeInHierarchy)
                    {
                        UpperShield.SetActive(false);
                    }
                    if (LowerShield.activeInHierarchy)
                    {
                        LowerShield.SetActive(false);
                    }
                }
                shieldColor = UpperShield.renderer.material.color;
                shieldColor.a = shieldAlpha;
                UpperShield.renderer.material.color = shieldColor;
                shieldColor = LowerShield.renderer.material.color;
                shieldColor.a = shieldAlpha;
                LowerShield.renderer.material.color = shieldColor;
            }
        }
    }

    public virtual void Start()
    {
        global::UnityEngine.Color shieldColor;
        // The component has to be on the same GameObject, because Update calls SetIdleState on it
        // without a null check.
        _bansheeState = GetComponent<BansheeState2>();
        // Faces, crowns and wings are set first; the name table must be filled before any
        // ChangeAnimation call, including the idle fallback in the first Update.
        SetStartValues();
        SetAnimationValues();
        if (LeftHandLightning.activeInHierarchy)
        {
            LeftHandLightning.SetActive(false);
        }
        if (RightHandLightning.activeInHierarchy)
        {
            RightHandLightning.SetActive(false);
        }
        // Alpha is zeroed before the halves are deactivated, so when SetShieldState(true)
        // reactivates them, the rising pulse starts from full transparency.
        shieldColor = UpperShield.renderer.material.color;
        shieldColor.a = 0;
        UpperShield.renderer.material.color = shieldColor;
        shieldColor = LowerShield.renderer.material.color;
        shieldColor.a = 0;
        LowerShield.renderer.material.color = shieldColor;
        if (UpperShield.activeInHierarchy)
        {
            UpperShield.SetActive(false);
        }
        if (LowerShield.activeInHierarchy)
        {
            LowerShield.SetActive(false);
        }
    }

    public virtual void Update()
    {
        // isPlaying is false once a non-looping clip has finished, so every one-shot attack, pain
        // or transition clip hands back to the current stage's idle clip, and BansheeState2 is
        // told the boss is idle.
        if (!Banshee2MainObject.animation.isPlaying)
        {
            DefaultToIdle();
            _bansheeState.SetIdleState(true);
        }
        // These four steps run every frame regardless of the branch above, each reading only its
        // own timer and the fields set by the public methods.
        ManageCrownFlapping();
        ManageWingsFlapping();
        ManageFaceChange();
        ManageShield();
    }
}
