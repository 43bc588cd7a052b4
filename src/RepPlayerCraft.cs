/*
 * Creates crafts that replay a recording. The factory loads the craft prefab and wraps it with phs
 * type 1 and a RepController bound to the replay id. Update runs only that controller, and
 * SetPosition moves the transform directly.
 */
using System;
using UnityEngine;

[Serializable]
public class RepPlayerCraft : CraftBase
{
    protected Int32 mRepID;

    protected RepPlayerCraft(Transform tranform, CraftData craftData, Int32 phsType, Int32 rep)
        : base(tranform, craftData, phsType)
    {
        mRepID = rep;
        // The base constructor made the controller before mRepID was set, so it is made again.
        mController = CreateController();
    }

    public static RepPlayerCraft CreateObj(Int32 id, Int32 rep)
    {
        // Unlike the other craft factories, this defaults to the low-detail prefab.
        return CreateObj(id, rep, true);
    }

    public static RepPlayerCraft CreateObj(Int32 id, Int32 rep, Boolean low)
    {
        CraftData data = G.CraftDataMgr.GetData(id);
        if (data == null)
        {
            Debug.LogError("can not found craft: " + id);
            return null;
        }
        String path = data.GetPrefabPath();
        if (low)
        {
            path = data.GetLowPrefabPath();
        }
        GameObject gameObject = ObjectLoader.LoadGameObject(path);
        if (!gameObject)
        {
            Debug.LogError("can not found AiPlayerCraft: " + path);
            return null;
        }
        return new RepPlayerCraft(gameObject.transform, data, 1, rep);
    }

    protected override ControllerBase CreateController()
    {
        return new RepController(this, mRepID);
    }

    /// <summary>
    /// Phs type 1 has no car AI: only the replay moves the craft.
    /// </summary>
    public override void Update(Single deltaTime)
    {
        // While the craft is disabled, the replay does not advance.
        if (mEnable) mController.ProcessControll(deltaTime);
    }

    public override void SetPosition(Vector3 pos)
    {
        // Sets the native transform's position directly, without calling the base SetPosition.
        GetNative().position = pos;
    }
}
