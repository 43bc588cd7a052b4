/*
 * Each game car is built on its scene transform: the constructor creates a controller, adds a
 * Rigidbody and an AI driver for phsType 0 or 3, attaches a CraftBehaviour and finds the body
 * renderer. Each Update while enabled runs the controller, gives the AI a copy of the controller
 * state, then updates the no-collision colour fade, the shadow and the engine sound. During the
 * start wait, controller data is pushed and reset before the AI update and popped after it.
 * CalculateTrace fills the AI with timed samples along the checkpoint graph before the race.
 */
using UnityEngine;

[System.Serializable]
public class CraftBase : CraftObject
{
    /// <summary>
    /// MAX_SPEED_VAL is the shown speed that maps to MAX_ENGINE_PITCH; SPEED_FACTOR turns AI
    /// velocity into shown speed, e.g. velocity 50 shows as 150.
    /// </summary>
    public const int MAX_SPEED_VAL = 300;
    public const int SPEED_FACTOR = 3;
    protected const float MAX_ENGINE_PITCH = 1.0f;
    protected const float MIN_ENGINE_PITCH = 0.6f;
    /// <summary>
    /// Pitch span added on top of MIN_ENGINE_PITCH, so 0.6 + 0.4 reaches MAX_ENGINE_PITCH at shown
    /// speed 300; nothing clamps speeds above that.
    /// </summary>
    protected static readonly float VOL_ENGINE_PITCH = 0.4f;

    protected const float VOLUME_ENGINE = 0.8f;
    protected const float VOLUME_DIRFT = 0.8f;

	//誰がこの車を使っているか 
    protected Player mPlayer = null;

    //這台車的AI控制
    protected AIBase mCarAi = null;

    //船要不要更新
    protected bool mEnable = true;

    protected CraftBehaviour mCarftBehaviour;

    protected int mMJTipEffectDriftId = 0;
    protected int mMJTipEffectFallId = 0;
    protected int mMJTipEffectJumpId = 0;
    protected int mMJTipEffectConcaveId = 0;
    protected int mMJTipEffectConvexId = 0;
    protected bool mPreMJDrift = false;
    protected bool mPreMJFall = false;
    protected bool mPreMJJump = false;
    protected bool mPreMJConcave = false;
    protected bool mPreMJConvex = false;
    protected bool mPreMJJumpCommon = false;

    // 獎盃模式下不可被撞
    protected bool mCanCollision = true;

    /// <summary>
    /// For cars other than the host's, CalculateLapTrace draws a new lateral target after this many
    /// checkpoints.
    /// </summary>
    public const int CP_CHANGE_COUNT = 30;

    //獎盃不受撞計算時間
    public const float UN_COLLISION_TIME = 10f;
    /// <summary>
    /// One tenth of UN_COLLISION_TIME, which is 1 second: the colours fade in during the first
    /// second and fade back during the last second.
    /// </summary>
    public const float UN_COLLISION_TIME_HALF = UN_COLLISION_TIME/10;
    /// <summary>
    /// Seconds spent with collision off; reset by SetCanCollision and when UN_COLLISION_TIME is
    /// reached.
    /// </summary>
    protected float mNoCollisionTimePass = 0;

    //獎盃不受撞光色
    public static readonly Color SHADOW_SET_COLOR_START = new Color(0.5f, 0.5f, 0.5f, 1f);
    public static readonly Color SHADOW_SET_COLOR_END = new Color(0.15f, 0.05f, 0.24f, 1);
    //車尾顏色 改為顯示紅星星
    public static readonly Color REDSTAR_COLOR = new Color(1, 0.07f, 0, 0.7f);
    /// <summary>
    /// Each prefix plus "RedStar" names a rear attach node; mBackLight keeps one slot per entry, in
    /// the same order.
    /// </summary>
    private static readonly string[] REDSTAR_PATH = new string[] { "RRear_", "LRear_" };

    protected MeshRenderer mCarBodyRenderer = null;
    protected ControllerBase mController = null;
    protected CraftShadow mShadow = null;
    protected bool mPlayPlayerAnim = true;
    protected bool mPlayCraftEffect = true;
    protected bool mPreCreateEffect = false;
    protected bool mPlayCraftSound = true;
    protected Sound mEngineSound = null;
    protected Sound mDriftSound = null;
    protected Sound mN2oSound = null;
    protected bool mPauseGame = false;

    public float N2OFactor = 2.0f;

    protected float mAxisOffset;

    /// <summary>
    /// Filled only for phsType 0, so every loop over it checks for null, and empty slots stay null.
    /// </summary>
    private GameObject[] mBackLight = null;
    protected float mPreSpeed = 0f;
    protected float mWingTailSpeed = 200.0f;
    /// <summary>
    /// Id of the last speedUp effect; FreezeCar skips deleting it while it is 0.
    /// </summary>
    private int speedUpId = 0;

    /// <summary>
    /// Lateral lane target drawn from -7 to 7; mStartValue is the whole-unit offset that is lerped
    /// toward it.
    /// </summary>
    private float mRandomTarget = 0f;
    private int mStartValue = 0;

    /// <summary>
    /// Counts checkpoints since the last target draw; the lerp factor is mWayPoint /
    /// mWayPointChangeCount, e.g. 5/10 = 0.5.
    /// </summary>
    private float mWayPoint = 0f;
    private float mWayPointChangeCount = 10;

    protected CraftBase(Transform tranform, CraftData craftData, int phsType)
        : base(tranform, craftData)
    {
        Transform carModelNode = tranform.Find("Scene Root/ROOT/carbone/MODE");

        // CreateController is virtual, so a subclass override runs here before the subclass
        // constructor body.
        mController = CreateController();

        // Update, SetPosition, SlowDown and ResetDirection(Quaternion) use mCarAi without a null
        // check, so they need phsType 0 or 3.
        if (phsType == 0)
        {
            Rigidbody rb = tranform.gameObject.GetComponent<Rigidbody>();
            // An existing Rigidbody is kept as it is; only a newly added one gets these settings.
            if (!rb)
            {
                rb = tranform.gameObject.AddComponent<Rigidbody>();

                rb.mass = 1;
                rb.drag = 0;
                rb.angularDrag = 0;
                rb.useGravity = false;
                rb.isKinematic = false;
                rb.interpolation = RigidbodyInterpolation.Interpolate;
                rb.collisionDetectionMode = CollisionDetectionMode.Discrete;
                // With FreezeAll and no gravity, the physics solver neither moves nor rotates the
                // body.
                rb.constraints = RigidbodyConstraints.FreezeAll;
            }

            mBackLight = new GameObject[REDSTAR_PATH.Length];
            for (int i = 0; i < REDSTAR_PATH.Length; i++)
            {
                Transform defectEffect = FindNode("Scene Root/ROOT/carbone/MODE/effect/" + REDSTAR_PATH[i] + "RedStar");
                // If the node or the prefab is missing, that slot stays null.
                if (defectEffect)
                {
                    mBackLight[i] = ObjectLoader.LoadGameObject("CarEffect/redstar");
                    if (mBackLight[i])
                    {
                        mBackLight[i].transform.parent = defectEffect;
                        mBackLight[i].transform.localScale = Vector3.one;
                        mBackLight[i].transform.localPosition = Vector3.zero;
                        mBackLight[i].transform.localRotation = Quaternion.identity;
                        LayerManager.PutObj(mBackLight[i], 0);
                        
                        if (mBackLight[i].GetComponent<Renderer>())
                        {
                            // Reading .material gives this renderer its own material instance; the
                            // colour starts clear, so the star is invisible until
                            // UpdateCarBodyColor fades it in.
                            mBackLight[i].GetComponent<Renderer>().material.hideFlags = HideFlags.DontSave;                            
                            mBackLight[i].GetComponent<Renderer>().material.shader = Shader.Find("FendaVex/Mobile/Addtive");
                            mBackLight[i].GetComponent<Renderer>().material.SetColor("_Color", Color.clear);
                        }
                        // The stars stay hidden until SetCanCollision(false) turns them on.
                        mBackLight[i].SetActiveRecursively(false);
                    }
                }
            }

            mCarAi = new CarCPPlayer(tranform, rb);
            // Only phsType 0 creates sounds here; other cars get them only through
            // SetCraftSound(true).
            CreateSound();
        }
        else if (phsType == 3)
        {
            // Unlike phsType 0, these settings are applied even when a Rigidbody already exists.
            Rigidbody rb = tranform.gameObject.GetComponent<Rigidbody>();
            if (!rb) rb = tranform.gameObject.AddComponent<Rigidbody>();

            rb.mass = 1;
            rb.drag = 0;
            rb.angularDrag = 0;
            rb.useGravity = false;
            rb.isKinematic = false;
            rb.interpolation = RigidbodyInterpolation.Interpolate;
            rb.collisionDetectionMode = CollisionDetectionMode.Discrete;
            rb.constraints = RigidbodyConstraints.FreezeAll;

            mCarAi = new CarCPAI(tranform, rb);
        }

        if (mController != null) mController.InitTarget();
     
        mCarftBehaviour = tranform.gameObject.GetComponent<CraftBehaviour>();
        // Initialize runs only on a newly added CraftBehaviour; one that already exists is reused
        // without it.
        if (!mCarftBehaviour)
        {
            mCarftBehaviour = tranform.gameObject.AddComponent<CraftBehaviour>();
            mCarftBehaviour.Initialize(this);
        }

        // mPlayCraftEffect starts true, so this only stores the flag unless a subclass changed it.
        SetCraftEffect(mPlayCraftEffect);

        FindBodyRenderer();
    }

    public virtual bool IsEnable()
    {
        return mEnable;
    }
    
    /// <summary>
    /// A disabled car hides its features, and Update skips all of its work.
    /// </summary>
    public virtual void SetEnable(bool enable)
    {
        mEnable = enable;
        if (!mEnable) ShowFeature(false);
    }

    /// <summary>
    /// Ignored unless the AI exists and has control, so calls made during the start wait do
    /// nothing. Turning collision off shows the rear stars, restarts the timer and updates the
    /// player's item count.
    /// </summary>
    public virtual void SetCanCollision(bool collision)
    {
        if (mCarAi != null && mCarAi.EnableControl)
        {
            mCanCollision = collision;
            mNoCollisionTimePass = 0;
            if (mBackLight != null)
            {
                for (int i = 0; i < mBackLight.Length; i++)
                    if (mBackLight[i]) mBackLight[i].SetActiveRecursively(!collision);
            }
            if (!collision)
            {
                if (mPlayer != null) mPlayer.UpdateUseItemCount();
            }
        }
    }

    public virtual bool CanCollision()
    {
        return mCanCollision;
    }

    public virtual ControllerBase GetController()
    {
        return mController;
    }
    public virtual void SetController(ControllerBase controller)
    {
        mController = controller;
    }

    public virtual void SetVelocity(Vector3 vel)
    {
    }

    public virtual void SetOnceOnlyForce(Vector3 vec)
    {
    }

    /// <summary>
    /// Moves the model node vertically by setting its local y to offset; x and z are kept.
    /// </summary>
    private void AdjustAxis(float offset)
    {
        Transform transNode = FindNode("Scene Root/ROOT/carbone/MODE");
        if (transNode)
        {
            Vector3 _v2 = transNode.localPosition;
            _v2.y = offset;
            transNode.localPosition = _v2;
        }
    }

    /// <summary>
    /// References are dropped before the rear-star objects, sounds and shadow are destroyed;
    /// base.Destroy runs last.
    /// </summary>
    public override void Destroy()
    {
        mController = null;
        mCarftBehaviour = null;

        if (mBackLight != null)
        {
            for (int i = 0; i < mBackLight.Length; i++)
                MonoBehaviour.Destroy(mBackLight[i]);
        }
        mBackLight = null;
        DeleteSound();
        DeleteShadow();

        base.Destroy();
    }

    public virtual Vector4 GetCurrentTerrainColor()
    {
        return Vector4.zero;
    }

    /// <summary>
    /// Creates only the sounds that are missing, so repeated calls are harmless; the N2O sound is
    /// stopped until SpeedUp plays it.
    /// </summary>
    protected virtual void CreateSound()
    {
        if (mEngineSound == null)
            mEngineSound = G.SoundMgr.CreateSound(this.GetNativeObj());
        if (mEngineSound != null)
            mEngineSound.SetVolume(VOLUME_ENGINE);
        if (mN2oSound == null)
            mN2oSound = G.SoundMgr.CreateSound(this.GetNativeObj());
        if (mN2oSound != null)
            mN2oSound.Stop();
    }

    /// <summary>
    /// Clears the engine and drift sounds; the N2O sound is left in place.
    /// </summary>
    protected virtual void DeleteSound()
    {
        if (mEngineSound != null)
        {
            mEngineSound.Delete();
            mEngineSound = null;
        }
        if (mDriftSound != null)
        {
            mDriftSound.Delete();
            mDriftSound = null;
        }
    }

    /// <summary>
    /// Each effect is created and deleted at once, and the flag makes this happen only on the first
    /// call.
    /// </summary>
    protected virtual void PreCreateEffect()
    {
        if (mPreCreateEffect) return;

        CreateEffectWeiYan();
        DeleteEffectWeiYan();
        CreateEffectJiaSuWeiBu();
        DeleteEffectJiaSuWeiBu();
        CreateEffectZhuangFeng();
        DeleteEffectZhuangFeng();
        mPreCreateEffect = true;
    }

    /// <summary>
    /// Uses the first MeshRenderer under the body node; when none is found it logs a message and
    /// mCarBodyRenderer stays null, which the colour code checks.
    /// </summary>
    protected virtual void FindBodyRenderer()
    {
        if (GetCarBodyNode())
        {
            MeshRenderer mr = GetCarBodyNode().GetComponentInChildren<MeshRenderer>();
            if (!mr) Debug.Log("Missing Car Body");

            mCarBodyRenderer = mr;
            if (mCarBodyRenderer) mCarBodyRenderer.material.hideFlags = HideFlags.DontSave;
        }
    }

    protected virtual ControllerBase CreateController()
    {
        return new ControllerBase();
    }

    /// <summary>
    /// Needs GetCarBodyNode to return a node; any earlier shadow reference is replaced, not
    /// destroyed.
    /// </summary>
    public virtual void CreateShadow(string prefName)
    {
        mShadow = new CraftShadow(GetCarBodyNode().gameObject, prefName);
    }

    public virtual void ShowShadow(bool on)
    {
        if (mShadow != null)
            mShadow.Show(on);
    }

    public virtual void DeleteShadow()
    {
        if (mShadow != null)
            mShadow.Destroy();
        mShadow = null;
    }

    public virtual void SetPlayer(Player player)
    {
        mPlayer = player;
    }

    public virtual Player GetPlayer()
    {
        return mPlayer;
    }

    public virtual AIBase GetCarAi()
    {
        return mCarAi;
    }

    public virtual void SetInitPos(bool init)
    {
        if (mCarAi != null) mCarAi.InitPos = init;
    }

    /// <summary>
    /// Waiting also takes control from the AI, which makes SpeedUp and SetCanCollision do nothing.
    /// </summary>
    public virtual void SetWaitForStart(bool wait)
    {
        if (mController != null) mController.SetWaitForStart(wait);
        if (mCarAi != null) mCarAi.EnableControl = !wait;
    }

    /// <summary>
    /// Also moves the AI, so its trace position stays in step with the transform.
    /// </summary>
    public override void SetPosition(Vector3 pos)
    {
        base.SetPosition(pos);
        mCarAi.ResetPosition(pos);
    }

    /// <summary>
    /// This overload turns only the model; the Quaternion one also resets the AI direction.
    /// </summary>
    public virtual void ResetDirection(Vector3 dir)
    {
        ResetModelDirection(dir);
    }

    public virtual void ResetDirection(Quaternion dir)
    {
        ResetModelDirection(dir);
        mCarAi.ResetDirection(dir);
    }

    public virtual void SetCharacterAnim(bool show)
    {
        mPlayPlayerAnim = show;
    }

    public virtual void SetCraftEffect(bool show)
    {
        mPlayCraftEffect = show;                
        if (show == false) DeleteEffectWeiYan();
    }

    /// <summary>
    /// Turning sound off stops the engine first and then deletes the sounds; turning it on
    /// recreates the missing ones.
    /// </summary>
    public virtual void SetCraftSound(bool show)
    {
        mPlayCraftSound = show;
        if (mPlayCraftSound == false)
        {
            StopEngineSound();
            DeleteSound();
        }
        else
            CreateSound();
    }

    public virtual void UpdateShadowPos()
    {
        if (mShadow != null)
            mShadow.UpdateShadowPos();
    }

    /// <summary>
    /// The loop starts only when it is not already playing, so calling this every frame only
    /// changes the pitch, scaled by G.SoundMax.
    /// </summary>
    public virtual void PlayEngineSound(float val)
    {
        if (mEngineSound == null)
            return;
        if (mEngineSound.IsPlaying() == false)
            mEngineSound.PlayLoop(ESndGameSound.Engine);

        mEngineSound.SetPitch(val * G.SoundMax);
    }

    public virtual void StopEngineSound()
    {
        if (mEngineSound != null && mEngineSound.IsPlaying())
            mEngineSound.Stop();
    }

    public virtual bool IsSpeedForward()
    {
        return true;
    }

    public virtual float GetCurSpeed()
    {
        if (mCarAi == null) return 0.0f;
        return mCarAi.Velocity();
    }

    /// <summary>
    /// Returns 0 unless the controller is a TraceHostPlayerController, so only such cars get engine
    /// sound from UpdateCraftSound.
    /// </summary>
    public virtual float GetCurShowSpeed()
    {
        TraceHostPlayerController traceHostCtrl = GetController() as TraceHostPlayerController;
        if (traceHostCtrl == null) return 0;
        return GetCurSpeed() * SPEED_FACTOR;
    }

    /// <summary>
    /// Uses the enum value as an index into GetNames, so ECraftAnim values must run from 0 in
    /// declaration order.
    /// </summary>
    private string AnimationIDToName(ECraftAnim anim)
    {
        string[] names = System.Enum.GetNames(typeof(ECraftAnim));
        return names[(int)anim];
    }

    /// <summary>
    /// Returns false when there is no native node, no Animation component or no clip with that
    /// name; otherwise it asks whether the clip is playing.
    /// </summary>
    public virtual bool IsPlayingAnimation3(ECraftAnim anim)
    {
        return !GetNative() ? false : !GetNative().animation ? false : !GetNative().animation[AnimationIDToName(anim)] ? false : GetNative().animation.IsPlaying(AnimationIDToName(anim));
    }

    /// <summary>
    /// The world position is stored as a local offset before the effect is attached, so the effect
    /// stays at that spot on the car as it moves.
    /// </summary>
    public virtual void CreateLifeEffect(string name, Vector3 pos, Vector3 normal, float life)
    {
        int effID = G.EffectMgr.CreateLifeTimeEffect(name, pos, normal, life);
        Effect effect = G.EffectMgr.GetEffect(effID);
        if (effect != null)
        {
            Vector3 localPos = InverseTransformPoint(pos);
            effect.mLocalPosition = localPos;
            effect.AttachTo(GetNative());
        }
    }

    /// <summary>
    /// mPauseGame is set even when craft sound is off, which stops UpdateCraftSound until
    /// ResumeSound.
    /// </summary>
    public virtual void PauseSound()
    {
        if (mPlayCraftSound)
        {
            if (mEngineSound != null) mEngineSound.Pause();
            if (mDriftSound != null) mDriftSound.Pause();
        }
        mPauseGame = true;
    }

    /// <summary>
    /// Only the engine sound is continued here.
    /// </summary>
    public virtual void ResumeSound()
    {
        if (mPlayCraftSound && mEngineSound != null)
            mEngineSound.ContinuePlay();
        mPauseGame = false;
    }

    /// <summary>
    /// Example: shown speed 150 gives 150/300*0.4+0.6 = 0.8 pitch; a shown speed of 0 or less stops
    /// the engine.
    /// </summary>
    public virtual void UpdateCraftSound()
    {
        if (!mPlayCraftSound)
            return;
        if (mPauseGame)
            return;

        float mCarCurSpeed = GetCurShowSpeed();
        if (mCarCurSpeed > 0)
        {
            float param = (mCarCurSpeed / MAX_SPEED_VAL) * VOL_ENGINE_PITCH + MIN_ENGINE_PITCH;
            PlayEngineSound(param);
        }
        else
        {
            StopEngineSound();
        }
    }

    /// <summary>
    /// Order matters: controller input is processed first, then the AI reads a copy of the
    /// controller, then visuals and sound follow the new state.
    /// </summary>
    public virtual void Update(float deltaTime)
    {
        if (mEnable) {
            mController.ProcessControll(deltaTime);

            // While waiting for start, the real input is saved and zeroed so the AI gets an empty
            // controller; PopData restores it after the copy.
            if (mController.IsWaitForStart())
            {
                mController.PushData();
                mController.ResetData();
            }

            mCarAi.Update(deltaTime);
            mCarAi.SetController(mController.CopyToCarController());

            if (mController.IsWaitForStart())
                mController.PopData();            

            UpdateShadowSet(deltaTime);
            UpdateShadowPos();
            UpdateCraftSound();
        }
    }

    /// <summary>
    /// When time runs out, the timer is reset before SetCanCollision(true); if the AI has no
    /// control then, collision stays off and a new period starts.
    /// </summary>
    private void UpdateShadowSet(float deltaTime)
    {
        if(!mCanCollision) {
            mNoCollisionTimePass += deltaTime;
            UpdateCarBodyColor(deltaTime);
            if (mNoCollisionTimePass >= UN_COLLISION_TIME)
            {
                mNoCollisionTimePass = 0;
                ResetCarBodyColor();
                SetCanCollision(true);
                if (mBackLight != null)
                {
                    for (int i = 0; i < mBackLight.Length; i++)
                        if (mBackLight[i]) mBackLight[i].SetActiveRecursively(false);
                }
            }
        }
    }

    private void ResetCarBodyColor()
    {
        if (mCarBodyRenderer) mCarBodyRenderer.material.SetColor("_Emission", SHADOW_SET_COLOR_START);
        for (int i = 0; mBackLight != null && i < mBackLight.Length; i++)
            if (mBackLight[i] && mBackLight[i].GetComponent<Renderer>()) mBackLight[i].GetComponent<Renderer>().material.SetColor("_Color", Color.clear);
    }
    /// <summary>
    /// Each frame lerps from the current colour, so the fade moves faster than linear. From 1 s to
    /// 9 s the colours are held.
    /// </summary>
    private void UpdateCarBodyColor(float deltaTime)
    {
        Color backLightTarColor;
        Color tarColor = new Color();
        if (mNoCollisionTimePass < UN_COLLISION_TIME_HALF)
        {
            if (mCarBodyRenderer) tarColor = mCarBodyRenderer.material.GetColor("_Emission");
            // During the first second t = elapsed / 1; e.g. at 0.5 s the colour moves halfway from
            // its current value toward the end colour.
            tarColor = Color.Lerp(tarColor, SHADOW_SET_COLOR_END, mNoCollisionTimePass / UN_COLLISION_TIME_HALF);
            if (mCarBodyRenderer) mCarBodyRenderer.material.SetColor("_Emission", tarColor);

            for (int i = 0; mBackLight != null && i < mBackLight.Length; i++)
            {
                if (mBackLight[i] && mBackLight[i].GetComponent<Renderer>())
                {
                    backLightTarColor = mBackLight[i].GetComponent<Renderer>().material.GetColor("_Color");
                    backLightTarColor = Color.Lerp(backLightTarColor, REDSTAR_COLOR, mNoCollisionTimePass / UN_COLLISION_TIME_HALF);
                    mBackLight[i].GetComponent<Renderer>().material.SetColor("_Color", backLightTarColor);
                }
            }
        }
        else if (mNoCollisionTimePass > UN_COLLISION_TIME- UN_COLLISION_TIME_HALF)
        {
            if (mCarBodyRenderer) tarColor = mCarBodyRenderer.material.GetColor("_Emission");
            // During the last second t = 1 - (10 - elapsed) / 1; e.g. at 9.5 s t is 0.5, moving
            // halfway back toward the start colour.
            tarColor = Color.Lerp(tarColor, SHADOW_SET_COLOR_START, 1-(UN_COLLISION_TIME - mNoCollisionTimePass) / UN_COLLISION_TIME_HALF);
            if (mCarBodyRenderer) mCarBodyRenderer.material.SetColor("_Emission", tarColor);

            for (int i = 0; mBackLight != null && i < mBackLight.Length; i++)
            {
                if (mBackLight[i] && mBackLight[i].GetComponent<Renderer>())
                {
                    backLightTarColor = mBackLight[i].GetComponent<Renderer>().material.GetColor("_Color");
                    backLightTarColor = Color.Lerp(backLightTarColor, Color.clear, 1 - (UN_COLLISION_TIME - mNoCollisionTimePass) / UN_COLLISION_TIME_HALF);
                    mBackLight[i].GetComponent<Renderer>().material.SetColor("_Color", backLightTarColor);
                }
            }
        }
    }

    /// <summary>
    /// Works only while the AI has control; GetPlayer is called without a check, so a player must
    /// be set. Effects, N2O sound and the item count apply only to the host.
    /// </summary>
    public virtual void SpeedUp()
    {
        if (mCarAi != null && mCarAi.EnableControl)
        {
            mCarAi.SpeedUp();
            if (GetPlayer().IsHost())
            {
                CarEffectManager.Instance().PlayEffect(GetPlayer().GetPlayerId(), 1);
                speedUpId = G.EffectMgr.CreateLifeTimeEffect("speedUp", Vector3.zero, Vector3.zero, 2.0f);

                // When no effect was created, the N2O sound and item count update are skipped as
                // well.
                if (speedUpId == 0) return;
                Effect effect = G.EffectMgr.GetEffect(speedUpId);
                if (effect != null)
                    effect.AttachTo(GetCarBodyNode());
                if (mN2oSound != null)
                    mN2oSound.Play(ESndGameSound.N2o);

                if (mPlayer != null) mPlayer.UpdateUseItemCount();
            }
        }
    }

    /// <summary>
    /// Setting wait-for-start makes Update feed the AI zeroed input; the AI is also marked
    /// LostControl and frozen.
    /// </summary>
    public virtual void FreezeCar()
    {
        GetController().SetWaitForStart(true);

        if (mCarAi != null)
        {
            mCarAi.LostControl = true;
            mCarAi.Freeze();
            CarEffectManager.Instance().StopEffect(GetPlayer().GetPlayerId(), 1);
            // 主機手機震動
            if (GetPlayer().IsHost())
            {
                VibrateManager.Instance().Vibrate();
                // The speed-up effect and N2O sound are cleared only when an effect id was
                // recorded; speedUpId keeps its value afterwards.
                if (speedUpId == 0) return;

                G.EffectMgr.DeleteEffect(speedUpId);
                if (mN2oSound != null)
                    mN2oSound.Stop();
            }
        }
    }

    public virtual void SlowDown(float lostPercent)
    {
        mCarAi.SlowDown(lostPercent);
    }

    /// <summary>
    /// Undoes FreezeCar's wait and LostControl; the AI's frozen state is not touched here.
    /// </summary>
    public virtual void MeltCar()
    {
        GetController().SetWaitForStart(false);

        if (mCarAi != null)
            mCarAi.LostControl = false;
    }

    /// <summary>
    /// The AI's scalar speed is applied along the node's forward axis.
    /// </summary>
    public virtual Vector3 GetVelocity()
    {
        return mCarAi == null ? Vector3.zero : GetNative().forward * mCarAi.Velocity();
    }

    public override Vector3 GetPosition()
    {
        return GetNative().position;
    }

    public override Quaternion GetRotation()
    {
        return GetNative().rotation;
    }

    public virtual float GetRollTobase()
    {
        return 0;
    }

    /// <summary>
    /// One point of a lap chain, holding position and rotation before times are assigned.
    /// </summary>
    [System.Serializable]
    public class SamplePoint
    {
        public Vector3 position;
        public Quaternion rotation;
        public SamplePoint()
        {
            position = Vector3.zero; rotation = Quaternion.identity;
        }
    }

    /// <summary>
    /// Builds samples at time 0 at the start point, then at CP0, then lap+1 laps from CP0 to the
    /// final AI point, each lap starting at the previous lap's end time. E.g. CP0 40 units away at
    /// BalanceSpeed 20 is reached at 2 s.
    /// </summary>
    public virtual void CalculateTrace(bool isHost, StartPoint startPoint, int lap)
    {
        if (mCarAi == null) return;
        
        Level level = G.LevelMgr.GetCurrentLevel();
        if (level == null) return;
        CheckPoint[] points = level.GetAIPointList();
        if (points == null || points.Length <= 0) return;
        Race race = G.RaceMgr.GetRace();
        if (race == null) return;

        // 初始startTime
        float startTime = 0;

        AISampleInfo p;
        p = new AISampleInfo();
        p.mTime = startTime; p.mPosition = startPoint.GetPoint(); p.mRotation = startPoint.GetRotation();
        mCarAi.AddAISample(p);

        // 底盤到CP0
        float dis = (level.GetAICpData(0).GetPoint() - p.mPosition).magnitude;
        float arrivalTime = dis / mCarAi.BalanceSpeed;
        float b2a = startTime + arrivalTime;

        // 底盤到CP0航點
        Vector3 offset = Vector3.zero;
        // Only cars other than the host's get a random lane target; the first CP0 sample keeps a
        // zero offset.
        if (!isHost) mRandomTarget = Random.Range(-7f, 7f);

        p = new AISampleInfo();
        p.mTime = b2a; p.mPosition = level.GetAICpData(0).GetPoint() + offset; p.mRotation = level.GetAICpData(0).GetRotation();
        mCarAi.AddAISample(p);

        startTime = b2a;
        mStartValue++;
        // lap + 1 passes are made, so lap 2 produces three chains.
        for (int i = 0; i < lap + 1; i++) // 要繞N圈
        {
            startTime = CalculateLapTrace(level, startTime, level.GetAICpData(0), level.GetAICpData(level.GetFinalAIPointId()), isHost);
        }

        // Called once, after every sample has been added.
        mCarAi.InitializeSample();
    }

    /// <summary>
    /// Walks the checkpoint graph by random next ids from start until end, or until a null
    /// checkpoint, offsetting points sideways for cars other than the host's, then spreads the
    /// travel time over the chain by segment length. Returns the time of the last sample.
    /// </summary>
    protected virtual float CalculateLapTrace(Level lv, float startTime, CheckPoint start, CheckPoint end, bool isHost)
    {
        System.Collections.Generic.List<SamplePoint> ptsChain = new System.Collections.Generic.List<SamplePoint>();

        CheckPoint cur = start;
        SamplePoint p = new SamplePoint();
        // mWayPoint was reset to 0 by the previous lap, so t is 0 here and the offset carries
        // over; the int cast moves the offset in whole units.
        mStartValue = (int)Mathf.Lerp(mStartValue, mRandomTarget, mWayPoint / mWayPointChangeCount);
        Vector3 offset = Vector3.zero;
        if (!isHost)
            offset = cur.GetRotation() * (Vector3.right * mStartValue);

        // Shifts the next lerp start by one unit.
        mStartValue++;
        p.position = cur.GetPoint() + offset;
        p.rotation = cur.GetRotation();
        ptsChain.Add(p);

        offset = Vector3.zero;
        int CPChangeCountCheck = 0;
        CheckPoint pre = cur;
        while (true)
        {
            // 抽下一個點
            cur = lv.GetAICpData(cur.RandomNextPointId());

            // nul代表抽到下一個終點 所以這邊不必再算偏移 退出循環
            if (cur == null) break;

            p = new SamplePoint();
            if (!isHost)
            {
                // After CP_CHANGE_COUNT checkpoints a new target is drawn and the lerp factor
                // starts again from 0.
                if (CPChangeCountCheck >= CP_CHANGE_COUNT)
                {
                    mRandomTarget = Random.Range(-7f, 7f);
                    CPChangeCountCheck = 0;
                    mWayPoint = 0;
                }

                mStartValue = (int)Mathf.Lerp(mStartValue, mRandomTarget, mWayPoint / mWayPointChangeCount);
                offset = cur.GetRotation() * (Vector3.right * mStartValue);
            }
            p.position = cur.GetPoint() + offset;
            p.rotation = cur.GetRotation();
            ptsChain.Add(p);

            // The end checkpoint is included in the chain before the loop stops.
            if (cur.mID == end.mID)
                break;
            pre = cur;
            CPChangeCountCheck++;
            mWayPoint++;
        }

        // 算起點到CP的路徑長 依此得到時間 再依此按比例容出每個cp到底盤的時間后才把抽出的CP給AI使用
        float totalTracelen = 0;
        for (int i = 0; i < ptsChain.Count - 1; i++)
            totalTracelen += (ptsChain[i + 1].position - ptsChain[i].position).magnitude;
        // Example: segments of 10 and 30 at BalanceSpeed 20 give 40 units and 2 s, so samples land
        // at start+0.5 s and start+2 s.
        float arrivalTime = totalTracelen / mCarAi.BalanceSpeed;

        float p2pt = startTime;
        // Starts at 1 because the chain's first point coincides with the last sample already
        // added; a chain of one point adds nothing and returns startTime.
        for (int i = 1; i < ptsChain.Count; i++)
        {
            float wayLen = (ptsChain[i].position - ptsChain[i - 1].position).magnitude;
            p2pt += (wayLen / totalTracelen) * arrivalTime;

            AISampleInfo mp = new AISampleInfo();
            mp.mTime = p2pt; mp.mPosition = ptsChain[i].position; mp.mRotation = ptsChain[i].rotation;
            if (isHost)
                mCarAi.AddAISample(mp);
            else
                mCarAi.AddAISample(mp);
        }

        // Resets the lerp factor so the next lap begins by holding the current offset.
        mWayPoint = 0;

        return p2pt;
    }

    public override void Main()
    {
    }

}
