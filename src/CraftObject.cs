/*
 * Wraps a loaded craft prefab as a scene object and manages the effects and animations on it.
 * CreateObj looks up the craft row through G.CraftDataMgr, loads the normal or low-detail prefab
 * and constructs the object. The constructor caches named child transforms: the connect node, the
 * effect anchors and up to six collision points. Effects are created through G.EffectMgr on first
 * request. Later Delete calls on an individual effect only hide it, and the next Create call shows
 * it again. Only Delete releases everything. Animation calls turn ECraftAnim values into clip
 * names through CraftAnimTranslate and record the last requested value.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class CraftObject : ObjectBase
{
    /// <summary>
    /// Anchor transforms for effects. A field stays null when the prefab lacks the named child.
    /// </summary>
    [Serializable]
    public class EffectNode
    {
        /// <summary>
        /// The constructor and GetTailPipe both use a literal 4, so changing this constant alone
        /// resizes neither.
        /// </summary>
        public const int MAX_TAIL_PIPE = 4;

        public Transform mBottomPipe;

        public Transform mCarTail;

        public Transform[] mTailPipe;

        public Transform mCenter;

        public Transform mWing_L;

        public Transform mWing_R;

        public EffectNode()
        {
            this.mTailPipe = new Transform[4];
        }

        public virtual Transform GetBottomPipe()
        {
            return this.mBottomPipe;
        }

        public virtual Transform GetTailPipe(int index)
        {
            // Out-of-range indexes return null, and an in-range slot can still be null if no node
            // was found.
            return ((unchecked((index >= 0) && (index < 4))) ? this.mTailPipe[index] : null);
        }

        public virtual Transform GetWing_L()
        {
            return this.mWing_L;
        }

        public virtual Transform GetWing_R()
        {
            return this.mWing_R;
        }
    }

    /// <summary>
    /// Handles to the effects this craft owns. A null field or an empty list means the effect has
    /// not been created yet.
    /// </summary>
    [Serializable]
    public class CraftEffect
    {
        public Effect mZhuangFeng;

        public Effect mN2oZhuangFeng;

        public Effect mN2oWeiBu;

        public Effect mMiniN2oZhuangFeng;

        public Effect mMiniN2oWeiBu;

        public List<Effect> mWeiYan;

        public List<Effect> mJiaSuWeiBu;

        public CraftEffect()
        {
            this.mWeiYan = new List<Effect>();
            this.mJiaSuWeiBu = new List<Effect>();
        }
    }

    /// <summary>
    /// These are full hierarchy paths, resolved through FindNode rather than Transform.Find.
    /// </summary>
    private const string WING_L_EFFECT_NODE_NAME = "Scene Root/ROOT/carbone/MODE/effect/wing_left";
    private const string WING_R_EFFECT_NODE_NAME = "Scene Root/ROOT/carbone/MODE/effect/wing_right";

    /// <summary>
    /// Effect IDs from G.EffectMgr for the reusable world-space collision effects. A value of 0
    /// means nothing has been created, and a 0 returned on creation never overwrites a stored ID.
    /// </summary>
    public int mCollisionBigEffectID;
    public int mCollisionSmallEffectID;

    protected CraftData mNativeData;
    protected Transform mNodeConnect;

    protected CraftObject.EffectNode mEffectNode;
    protected CraftObject.CraftEffect mEffect;

    /// <summary>
    /// Holds the last ECraftAnim value requested through this class as an int, not the actual
    /// playback state.
    /// </summary>
    protected int mCurAnim;

    /// <summary>
    /// Maps each collision-point transform to the ID of the effect attached there. The ID stays 0
    /// until CreateEffectCollisionAttach creates one.
    /// </summary>
    protected Dictionary<Transform, int> mColiisionPoints;

    protected CraftObject(Transform obj, CraftData craftData)
        : base(obj)
    {
        this.mCurAnim = 0;
        this.mColiisionPoints = new Dictionary<Transform, int>();
        LayerManager.PutObj(obj.gameObject, 12);

        this.mNativeData = craftData;

        this.mNodeConnect = base.FindNode("Scene Root/ROOT/carbone/MODE/playermode");
        // Must run before any effect method, because they all dereference mEffect and mEffectNode.
        this.InitializeEffectNode();

        Transform transform;
        // Only the points present in the prefab are added. A craft without any sends small
        // collisions to the world-space path in CreateEffectCollision.
        transform = base.FindNode("collisionLF"); if (transform) this.mColiisionPoints.Add(transform, 0);
        transform = base.FindNode("collisionRF"); if (transform) this.mColiisionPoints.Add(transform, 0);
        transform = base.FindNode("collisionL"); if (transform) this.mColiisionPoints.Add(transform, 0);
        transform = base.FindNode("collisionR"); if (transform) this.mColiisionPoints.Add(transform, 0);
        transform = base.FindNode("collisionLB"); if (transform) this.mColiisionPoints.Add(transform, 0);
        transform = base.FindNode("collisionRB"); if (transform) this.mColiisionPoints.Add(transform, 0);
    }

    public static CraftObject CreateObj(int id)
    {
        return CreateObj(id, false);
    }

    /// <summary>
    /// Returns null and logs an error when the ID is absent from the table or the chosen prefab
    /// fails to load.
    /// </summary>
    public static CraftObject CreateObj(int id, bool low)
    {
        CraftData data = G.CraftDataMgr.GetData(id);
        if (data == null)
        {
            Debug.LogError(("can not found craft: " + id));
            return null;
        }

        string text = (!low ? data.GetPrefabPath() : data.GetLowPrefabPath());
        GameObject gameObject = ObjectLoader.LoadGameObject(text);
        if (!gameObject)
        {
            Debug.LogError(("can not found craft: " + text));
            return null;
        }
        return new CraftObject(gameObject.transform, data);
    }

    /// <summary>
    /// Builds fresh effect containers and resolves anchors under the effect node. Anchors under the
    /// car body serve only as tail-pipe fallbacks.
    /// </summary>
    protected virtual void InitializeEffectNode()
    {
        this.mEffect = new CraftObject.CraftEffect();
        this.mEffectNode = new CraftObject.EffectNode();
        Transform transform = base.FindNode("Scene Root/ROOT/carbone/MODE/effect");
        Transform transform2 = base.FindNode("Scene Root/ROOT/carbone/MODE/carmode/carbody");

        if (transform)
        {
            this.mEffectNode.mBottomPipe = transform.Find("bottompipe_1");
            this.mEffectNode.mCarTail = transform.Find("car_tail_1");

            // Each pipe N tries effect/tailpipe_N first. If that is missing, pipes 0 and 1 fall
            // back to the front wing nodes car_tail_7 and car_tail_8, then to the wing nodes
            // car_tail_5 and car_tail_6. Pipes 2 and 3 try only those wing nodes. Each fallback
            // tries the nested WingL01/WingL02 or WingR01/WingR02 path before the short one, so
            // pipes 0 and 2 can resolve to the same transform.
            for (int i = 0; i < 4; i = checked(i + 1))
            {
                this.mEffectNode.mTailPipe[i] = transform.Find("tailpipe_" + (i + 1));
                if ((this.mEffectNode.mTailPipe[i] == null) && (i == 0) && (transform2 != null))
                {
                    this.mEffectNode.mTailPipe[i] = transform2.Find("WingL01/WingL02/wingLF/Effect 3/car_tail_7");
                    if (this.mEffectNode.mTailPipe[i] == null)
                        this.mEffectNode.mTailPipe[i] = transform2.Find("wingLF/Effect 3/car_tail_7");
                    if (this.mEffectNode.mTailPipe[i] == null)
                        this.mEffectNode.mTailPipe[i] = transform2.Find("WingL01/WingL02/wingL/Effect 1/car_tail_5");
                    if (this.mEffectNode.mTailPipe[i] == null)
                        this.mEffectNode.mTailPipe[i] = transform2.Find("wingL/Effect 1/car_tail_5");
                }

                if ((this.mEffectNode.mTailPipe[i] == null) && (i == 1) && (transform2 != null))
                {
                    this.mEffectNode.mTailPipe[i] = transform2.Find("WingR01/WingR02/wingRF/Effect 4/car_tail_8");
                    if (this.mEffectNode.mTailPipe[i] == null)
                        this.mEffectNode.mTailPipe[i] = transform2.Find("wingRF/Effect 4/car_tail_8");
                    if (this.mEffectNode.mTailPipe[i] == null)
                        this.mEffectNode.mTailPipe[i] = transform2.Find("WingR01/WingR02/wingR/Effect 2/car_tail_6");
                    if (this.mEffectNode.mTailPipe[i] == null)
                        this.mEffectNode.mTailPipe[i] = transform2.Find("wingR/Effect 2/car_tail_6");
                }
                
                if ((this.mEffectNode.mTailPipe[i] == null) && (i == 2) && (transform2 != null))
                {
                    this.mEffectNode.mTailPipe[i] = transform2.Find("WingL01/WingL02/wingL/Effect 1/car_tail_5");
                    if (this.mEffectNode.mTailPipe[i] == null)
                        this.mEffectNode.mTailPipe[i] = transform2.Find("wingL/Effect 1/car_tail_5");
                }

                if ((this.mEffectNode.mTailPipe[i] == null) && (i == 3) && (transform2 != null))
                {
                    this.mEffectNode.mTailPipe[i] = transform2.Find("WingR01/WingR02/wingR/Effect 2/car_tail_6");
                    if (this.mEffectNode.mTailPipe[i] == null)
                        this.mEffectNode.mTailPipe[i] = transform2.Find("wingR/Effect 2/car_tail_6");
                }
            }
        }
        else Debug.LogError("Can't find effect node!!");

        // Used as the anchor for the N2O front effects. It stays null when the node is missing.
        transform = base.FindNode("Scene Root/ROOT/center"); if (transform)
        {
            this.mEffectNode.mCenter = transform;
        }

        this.mEffectNode.mWing_L = base.FindNode(WING_L_EFFECT_NODE_NAME);
        this.mEffectNode.mWing_R = base.FindNode(WING_R_EFFECT_NODE_NAME);
    }

    public virtual Transform GetWingL()
    {
        return this.mEffectNode.GetWing_L();
    }

    public virtual Transform GetWingR()
    {
        return this.mEffectNode.GetWing_R();
    }

    public virtual Transform GetBottomPipe()
    {
        return this.mEffectNode.GetBottomPipe();
    }

    /// <summary>
    /// Releases every non-null entry, then clears the list so the next Create call rebuilds the
    /// effects instead of re-showing them.
    /// </summary>
    private static void _DeleteEffectList(List<Effect> list)
    {
        for (int i = 0; i < list.Count; i = checked(i + 1))
            if (list[i] != null) G.EffectMgr.DeleteEffect(list[i]);
        list.Clear();
    }

    /// <summary>
    /// After this call, every Create method builds new effects, because the handles are nulled and
    /// the lists emptied.
    /// </summary>
    public virtual void Delete()
    {
        DeleteAllEffect();
    }

    private void DeleteAllEffect()
    {
        if (this.mEffect.mZhuangFeng != null)
        {
            G.EffectMgr.DeleteEffect(this.mEffect.mZhuangFeng);
            this.mEffect.mZhuangFeng = null;
        }
        if (this.mEffect.mN2oZhuangFeng != null)
        {
            G.EffectMgr.DeleteEffect(this.mEffect.mN2oZhuangFeng);
            this.mEffect.mN2oZhuangFeng = null;
        }
        if (this.mEffect.mN2oWeiBu != null)
        {
            G.EffectMgr.DeleteEffect(this.mEffect.mN2oWeiBu);
            this.mEffect.mN2oWeiBu = null;
        }
        if ((this.mEffect.mWeiYan != null && this.mEffect.mWeiYan.Count > 0))
            _DeleteEffectList(this.mEffect.mWeiYan);
        if ((this.mEffect.mJiaSuWeiBu != null && this.mEffect.mJiaSuWeiBu.Count > 0))
            _DeleteEffectList(this.mEffect.mJiaSuWeiBu);
        if (this.mEffect.mMiniN2oZhuangFeng != null)
        {
            G.EffectMgr.DeleteEffect(this.mEffect.mMiniN2oZhuangFeng);
            this.mEffect.mMiniN2oZhuangFeng = null;
        }
        if (this.mEffect.mMiniN2oWeiBu != null)
        {
            G.EffectMgr.DeleteEffect(this.mEffect.mMiniN2oWeiBu);
            this.mEffect.mMiniN2oWeiBu = null;
        }
    }

    public virtual CraftData GetNativeData()
    {
        return this.mNativeData;
    }

    public virtual Transform GetConnectNode()
    {
        return this.mNodeConnect;
    }

    public virtual Transform GetPetNode()
    {
        return base.FindNode("Scene Root/pet");
    }

    public virtual Transform GetCarMode()
    {
        return base.FindNode("Scene Root/ROOT/carbone/MODE");
    }

    public virtual Transform GetCarBodyNode()
    {
        return base.FindNode("Scene Root/ROOT/carbone/MODE/carmode/carbody");
    }

    public virtual Transform GetCameraShopShow()
    {
        return base.FindNode("Scene Root/Camera/shopshow");
    }

    public virtual Transform GetFullCamera()
    {
        return base.FindNode("Scene Root/ROOT/camera/full camera");
    }

    public virtual Transform GetDriftJetMouth()
    {
        return this.mEffectNode.mCarTail;
    }

    /// <summary>
    /// Disabling renderers hides the craft without deactivating its objects.
    /// GetComponentsInChildren skips inactive objects, so effects hidden at that moment are left
    /// untouched.
    /// </summary>
    public override void ShowFeature(bool show)
    {
        Renderer[] componentsInChildren = base.GetNativeObj().GetComponentsInChildren<Renderer>();
        Renderer[] array = componentsInChildren;
        if ((array != null && array.Length > 0))
        {
            int i = 0;
            Renderer[] array2 = array;
            int num = array2.Length;
            while (i < num)
            {
                array2[i].enabled = show;
                i = checked(i + 1);
            }
        }
        this.mIsShowFeature = show;
    }

    private static void _SetShowEffectList(List<Effect> list, bool show)
    {
        for (int i = 0; i < list.Count; i = checked(i + 1))
        {
            if (list[i] != null) list[i].SetShow(show);
        }
    }

    /// <summary>
    /// When creation fails, the null result is returned and no attach is attempted.
    /// </summary>
    private static Effect _CreateEffect(string name, Transform attachNode)
    {
        Effect effect = G.EffectMgr.CreateEffect(name);
        if (effect != null) effect.AttachTo(attachNode);
        return effect;
    }

    /// <summary>
    /// Each anchor gets one effect. A failed creation still appends null, which keeps each list
    /// index aligned with its pipe index; the show and delete helpers skip null entries.
    /// </summary>
    private static void _CreateEffectList(List<Effect> list, string name, Transform[] attachNode)
    {
        Effect effect = null;
        for (int i = 0; i < attachNode.Length; i = checked(i + 1))
        {
            effect = G.EffectMgr.CreateEffect(name);
            if (effect != null) effect.AttachTo(attachNode[i]);
            list.Add(effect);
        }
    }

    protected static bool IsShowEffect(Effect eff)
    {
        return ((eff != null && eff.IsShow()) ? true : false);
    }

    /// <summary>
    /// The first call creates one "weiyan" effect per engine jet on tail pipes 0 to count-1, so a
    /// count of 2 uses pipes 0 and 1. Later calls only show the existing list. A jet count outside
    /// 1..4 creates nothing.
    /// </summary>
    public virtual void CreateEffectWeiYan()
    {
        if (this.mEffect.mWeiYan.Count > 0)
        {
            _SetShowEffectList(this.mEffect.mWeiYan, true);
            return;
        }
        int engineJetCount = this.mNativeData.GetEngineJetCount();
        if ((engineJetCount > 0 && engineJetCount <= 4))
        {
            Transform[] tailPipe = new Transform[engineJetCount];
            for (int i = 0; i < engineJetCount; i = checked(i + 1)) tailPipe[i] = this.mEffectNode.mTailPipe[i];
            _CreateEffectList(this.mEffect.mWeiYan, "weiyan", tailPipe);
        }
    }

    /// <summary>
    /// Hides the effects without releasing them, so the next Create call reuses them.
    /// </summary>
    public virtual void DeleteEffectWeiYan()
    {
        if (this.mEffect.mWeiYan.Count > 0)
            _SetShowEffectList(this.mEffect.mWeiYan, false);
    }

    public virtual bool IsShowEffectJiaSuWeiBu()
    {
        // The visibility of the whole list is judged by its first entry alone.
        return (this.mEffect.mJiaSuWeiBu.Count > 0 && IsShowEffect(this.mEffect.mJiaSuWeiBu[0]));
    }

    /// <summary>
    /// Follows the same create-once, then reshow pattern as CreateEffectWeiYan, using the
    /// "jiasuweibu" effect.
    /// </summary>
    public virtual void CreateEffectJiaSuWeiBu()
    {
        if (this.mEffect.mJiaSuWeiBu.Count > 0)
        {
            _SetShowEffectList(this.mEffect.mJiaSuWeiBu, true);
            return;
        }
        int engineJetCount = this.mNativeData.GetEngineJetCount();
        if ((engineJetCount > 0 && engineJetCount <= 4))
        {
            Transform[] tailPipe = new Transform[engineJetCount];
            for (int i = 0; i < engineJetCount; i = checked(i + 1)) tailPipe[i] = this.mEffectNode.mTailPipe[i];
            _CreateEffectList(this.mEffect.mJiaSuWeiBu, "jiasuweibu", tailPipe);
        }
    }

    public virtual void DeleteEffectJiaSuWeiBu()
    {
        if (this.mEffect.mJiaSuWeiBu.Count > 0)
            _SetShowEffectList(this.mEffect.mJiaSuWeiBu, false);
    }

    /// <summary>
    /// This effect is never attached to a craft node, so it stays wherever the effect manager
    /// placed it.
    /// </summary>
    public virtual void CreateEffectZhuangFeng()
    {
        if (this.mEffect.mZhuangFeng != null)
        {
            this.mEffect.mZhuangFeng.SetShow(true);
            return;
        }
        Effect effect = G.EffectMgr.CreateEffect("zhuangfeng");
        this.mEffect.mZhuangFeng = effect;
    }

    public virtual void DeleteEffectZhuangFeng()
    {
        if (this.mEffect.mZhuangFeng != null) this.mEffect.mZhuangFeng.SetShow(false);
    }

    public virtual bool IsShowEffectN2o()
    {
        return CraftObject.IsShowEffect(this.mEffect.mN2oZhuangFeng);
    }

    /// <summary>
    /// The front part sits at the center anchor and the rear part at the car tail. Each part is
    /// created or re-shown independently, so a failed creation of one does not block the other.
    /// </summary>
    public virtual void CreateEffectN2o()
    {
        if (this.mEffect.mN2oZhuangFeng != null)
        {
            this.mEffect.mN2oZhuangFeng.SetShow(true);
        }
        else
        {
            this.mEffect.mN2oZhuangFeng = CraftObject._CreateEffect("dangqizhuangfeng", this.mEffectNode.mCenter);
        }
        if (this.mEffect.mN2oWeiBu != null)
        {
            this.mEffect.mN2oWeiBu.SetShow(true);
        }
        else
        {
            this.mEffect.mN2oWeiBu = CraftObject._CreateEffect("dangqiweibu", this.mEffectNode.mCarTail);
        }
    }

    public virtual void DeleteEffectN2o()
    {
        if (this.mEffect.mN2oZhuangFeng != null) this.mEffect.mN2oZhuangFeng.SetShow(false);
        if (this.mEffect.mN2oWeiBu != null) this.mEffect.mN2oWeiBu.SetShow(false);
    }

    public virtual bool IsShowEffectMiniN2o()
    {
        return CraftObject.IsShowEffect(this.mEffect.mMiniN2oZhuangFeng);
    }

    /// <summary>
    /// Uses the same effect names and anchors as CreateEffectN2o but separate handles, so both sets
    /// can be live at once.
    /// </summary>
    public virtual void CreateEffectMiniN2o()
    {
        if (this.mEffect.mMiniN2oZhuangFeng != null)
        {
            this.mEffect.mMiniN2oZhuangFeng.SetShow(true);
        }
        else
        {
            this.mEffect.mMiniN2oZhuangFeng = CraftObject._CreateEffect("dangqizhuangfeng", this.mEffectNode.mCenter);
        }
        if (this.mEffect.mMiniN2oWeiBu != null)
        {
            this.mEffect.mMiniN2oWeiBu.SetShow(true);
        }
        else
        {
            this.mEffect.mMiniN2oWeiBu = CraftObject._CreateEffect("dangqiweibu", this.mEffectNode.mCarTail);
        }
    }

    public virtual void DeleteEffectMiniN2o()
    {
        if (this.mEffect.mMiniN2oZhuangFeng != null)
            this.mEffect.mMiniN2oZhuangFeng.SetShow(false);
        if (this.mEffect.mMiniN2oWeiBu != null)
            this.mEffect.mMiniN2oWeiBu.SetShow(false);
    }

    /// <summary>
    /// Picks the registered collision point nearest to pos in world space; points 10000 or more
    /// units away are never chosen. If that point's stored ID still resolves, the effect is
    /// re-aimed and its lifetime restarted. Otherwise a new lifetime effect is attached to the
    /// point and its ID is stored. The normal is converted to craft-local space and negated before
    /// RotateTo.
    /// </summary>
    public virtual void CreateEffectCollisionAttach(string name, Vector3 pos, Vector3 normal, float life)
    {
        float num  = 10000f;
        Transform transform = null;
        int num2 = 0;
        Dictionary<Transform, int>.Enumerator enumerator;
        enumerator = this.mColiisionPoints.GetEnumerator();
        while (enumerator.MoveNext())
        {
            Transform current = ((KeyValuePair<UnityEngine.Transform, int>)enumerator.Current).Key;
            // Applies each point's localPosition through the craft root's transform to get a world
            // position.
            Vector3 p = this.mNative.transform.TransformPoint(current.localPosition);
            float num3 = (pos - p).magnitude;
            if (num3 >= num) continue;
            transform = current;
            num2 = ((KeyValuePair<UnityEngine.Transform, int>)enumerator.Current).Value;
            num = num3;
        }

        if (transform == null)
            return;

        // When the stored ID does not resolve, including 0 for a new point, control falls through
        // to creation.
        Effect effect = G.EffectMgr.GetEffect(num2);
        if (effect != null)
        {
            effect.RotateTo(-this.mNative.transform.InverseTransformDirection(normal));
            effect.ReBorn();
            return;
        }
        else
        {
            // Created at local zero, so attaching it places the effect exactly on the collision
            // point.
            num2 = G.EffectMgr.CreateLifeTimeEffect(name, Vector3.zero, this.mNative.transform.InverseTransformDirection(normal), life);
            effect = G.EffectMgr.GetEffect(num2);
            if (effect != null)
            {
                effect.AttachTo(transform);
                effect.RotateTo(-this.mNative.transform.InverseTransformDirection(normal));
                this.mColiisionPoints[transform] = num2;
            }
        }
    }

    /// <summary>
    /// Small hits go to the nearest collision point when the craft has any. Big hits, and small
    /// hits on a craft without points, use one reusable world-space effect per size.
    /// </summary>
    public virtual void CreateEffectCollision(string name, Vector3 pos, Vector3 normal, float life, bool isBig)
    {
        if (!isBig && this.mColiisionPoints.Count > 0)
        {
            this.CreateEffectCollisionAttach(name, pos, normal, life);
            return;
        }
        int num = 0;
        int num2 = 0;
        if (isBig)
            num2 = this.mCollisionBigEffectID;
        else
            num2 = this.mCollisionSmallEffectID;
        Effect effect = G.EffectMgr.GetEffect(num2);
        if ((effect != null))
        {
            // MoveTo glides to pos over 0.08 seconds through Effect.MoveToTarget rather than
            // jumping there.
            effect.MoveTo(pos);
            effect.RotateTo(normal);
            effect.ReBorn();
            return;
        }
        else
        {
            num = G.EffectMgr.CreateLifeTimeEffect(name, pos, normal, life);
            if (isBig)
                this.mCollisionBigEffectID = ((num != 0) ? num : this.mCollisionBigEffectID);
            else
                this.mCollisionSmallEffectID = ((num != 0) ? num : this.mCollisionSmallEffectID);
        }
    }

    public void PlayAnimation(ECraftAnim id)
    {
        base.PlayAnimation(CraftAnimTranslate.GetName(id));
        this.mCurAnim = (int)id;
    }

    /// <summary>
    /// Stopping any clip immediately plays FeiTingIdle, which also sets mCurAnim to FeiTingIdle.
    /// </summary>
    public void StopAnimation(ECraftAnim id)
    {
        base.StopAnimation(CraftAnimTranslate.GetName(id));
        this.PlayAnimation(ECraftAnim.FeiTingIdle);
    }

    public void StopAnimation(int id)
    {
        base.StopAnimation(CraftAnimTranslate.GetName((ECraftAnim)id));
        this.PlayAnimation(ECraftAnim.FeiTingIdle);
    }

    public void PlayAnimationSmooth(ECraftAnim id)
    {
        base.PlayAnimationSmooth(CraftAnimTranslate.GetName(id));
        this.mCurAnim = (int)id;
    }

    public  void PlayAnimationSmooth(ECraftAnim id, float fadeLength)
    {
        base.PlayAnimationSmooth(CraftAnimTranslate.GetName(id), fadeLength);
        this.mCurAnim = (int)id;
    }

    public void PlayAnimationSmooth(int id, float fadeLength)
    {
        base.PlayAnimationSmooth(CraftAnimTranslate.GetName((ECraftAnim)id), fadeLength);
        this.mCurAnim = id;
    }

    /// <summary>
    /// Compares against the last requested animation, so a clip that has finished still reports as
    /// playing.
    /// </summary>
    public virtual bool IsPlayingAnimation(ECraftAnim anim)
    {
        return this.mCurAnim == (int)anim;
    }

    public virtual int GetPlayingAnimation()
    {
        return this.mCurAnim;
    }

    public override void Main() {}
}
