/*
 * Spawns prop boxes at the current level's prop points and respawns each one RECREATE_TIME seconds
 * after it is triggered. BeginCreatePropBox loads the points, registers with G.SceneObjectMgr for
 * trigger notices and creates an object at each point. NotifyTrigger queues the triggered box's
 * point, and Update ages the queue and recreates expired entries. A non-null mSOPointList marks
 * the manager as active. Each created object stores its point ID under "sop_id", which is how a
 * trigger maps back to its point.
 */
using System.Collections.Generic;
using CGameEncode;

/// Èô∑Èò±Âú®ÂàõÂª∫Êó∂ÂõûË∞ÉÊú¨Á±ªÂ∞ÜÂÖ∂Âä†ÂÖ• mSODictionry ÂíåÂú∫ÊôØÁÇπ‰∏≠ÁöÑ‰ΩçÁΩÆ‰ø°ÊÅØ‰∏ÄËµ∑‰øùÂ≠òÊú¨Âú∞
/// È´ò‰∫ÆÁâπÊïàÁöÑÁÆ°ÁêÜÂÖ∂ÂÆûÊòØÈô∑Èò±Á±ªÁöÑËÅåË¥£Â∏ÉÁΩÆÔºåÂ¶ÇÊûúËØ•ÁÆ°ÁêÜÁ±ªÂú®Èô∑Èò±ÁöÑÂáΩÊï∞‰∏≠È¢ùÂ§ñÂª∫Á´ã‰∫ÜÊ¥ªÂåñÊó∂Èó¥Á≠âÊ¶ÇÂøµÔºåËøôÁâáÁâπÊïà„ÄÅÈ≠îÊ≥ïÈòµ‰πüÂèØ‰ª•Áî±ÁæéÊúØÊù•ÊéßÂà∂
/// ËøôÊ†∑Âú®Êê≠Âª∫Èô∑Èò±Á±ªÊó∂ÔºåÊïàÁéáÂ∞±ÊúÄÈ´ò‰∫Ü

[System.Serializable]
public class LostBoxData
{
	public int mID;
	public float mLostTime;
}

[System.Serializable]
public class PropBoxManager : ISceneObjectTriggerNotify
{
    private readonly float RECREATE_TIME = 5.0f;
	private SceneObjectPoint[] mSOPointList;
	/// <summary>
	/// Maps a prop point ID to the scene object currently spawned there.
	/// </summary>
	private Dictionary<int, int> mSODictionry;//< SceneObjectPoint.mID, SceneObject.mID >
	private List<LostBoxData> mLostBoxList;
    public PropBoxManager()
    {
        mSODictionry = new Dictionary<int, int>();
        mLostBoxList = new List<LostBoxData>();
    }
	
	/// ËÆ¢ÈòÖÂú∫ÊôØÂØπË±°Áî±‰∫é‰ø°ÊÅØÁöÑËß¶ÂèëËÄåÂèëÂá∫ÁöÑ‰ΩçÁΩÆ‰∫ã‰ª∂ÔºåÁöÑÊ∂àÊÅØÈÄöÁü•ÂáΩÊï∞
	public virtual bool BeginCreatePropBox()
	{
		// On failure nothing is registered or created, and the manager stays inactive.
		if ( !G.LevelMgr.LoadLevelPropPoint() )
		{
			UnityEngine.Debug.LogError("Can't Load LevelPropPoint.");
			return false;
		}
		
		mSOPointList = G.LevelMgr.GetCurrentLevel().GetPropPointList();
		mLostBoxList.Clear();
		G.SceneObjectMgr.RegisterTriggerNotify( this );
		CreateSceneObject();
		return true;
	}
	
	/// <summary>
	/// After this, Update and NotifyTrigger return early because the point list is null.
	/// </summary>
	public virtual void End()
	{
		G.SceneObjectMgr.UnRegisterTriggerNotify( this );
		mSOPointList = null;
		mLostBoxList.Clear();
		mSODictionry.Clear();
	}
	
	public virtual bool IsListenPropBox()
	{
		return mSOPointList != null;
	}
	
	public virtual void CreateSceneObject()
	{
		if ( mSOPointList == null )
			return;
		
		for ( int i = 0; i < mSOPointList.Length; i++ )
		{
			SceneObjectPoint soPoint = mSOPointList[i];
			if ( soPoint != null )
				CreateSceneObject( soPoint );
		}
	}
	
	public virtual void Update ( float deltaTime )
	{
		if ( !IsListenPropBox() )
			return;
		
		// Entries are collected first and removed in a second pass, so the list is not changed
		// while it is being scanned. For example, with a delta of 0.5, an entry at 4.6 reaches 5.1
		// and is recreated, while one at 1.0 stays at 1.5.
		List<LostBoxData> needRecreateList = new List<LostBoxData>();
		
		for ( int i = 0; i < mLostBoxList.Count; i++ )
		{
            mLostBoxList[i].mLostTime += deltaTime;
            if (mLostBoxList[i].mLostTime >= RECREATE_TIME)
				needRecreateList.Add ( mLostBoxList[i] );
		}
		
		for ( int i = 0; i < needRecreateList.Count; i++ )
		{
			mLostBoxList.Remove( needRecreateList[i] );
			SceneObjectPoint soPoint = GetSceneObjectPoint( needRecreateList[i].mID );
			if ( soPoint != null )
				CreateSceneObject( soPoint );
		}
	}

	
	/// <summary>
	/// Linear search by point ID; returns null when inactive or when no point matches.
	/// </summary>
	private SceneObjectPoint GetSceneObjectPoint( int id )
	{
		if ( IsListenPropBox() )
		{
			for ( int i = 0, count = mSOPointList.Length; i < count; i++ )
			{
				if ( id == mSOPointList[i].mID )
					return mSOPointList[i];
			}
		}
		return null;
	}
	
	private void CreateSceneObject(SceneObjectPoint soPoint)
	{
		SODesc soDesc = new SODesc();
		soDesc.mTemplateID = soPoint.mTemplateID;
		soDesc.mInitPosition = soPoint.mPoint;
		soDesc.mInitRotation = soPoint.mRotation;
		soDesc.mUserParam.SetInt("sop_id", soPoint.mID);
		int soID = G.SceneObjectMgr.CreateSceneObject ( soDesc );
		// Overwrites an existing entry, so a respawned point maps to its newest object.
		if ( mSODictionry.ContainsKey( soPoint.mID ) )
			mSODictionry[soPoint.mID] = soID;
		else
			mSODictionry.Add( soPoint.mID, soID );
	}
	
	/// <summary>
	/// Returns 0 for an unknown point, and also between a trigger and the respawn.
	/// </summary>
	public virtual int GetSOID(int index)
	{
		if ( mSODictionry.ContainsKey( index ) )
			return mSODictionry[index];
		else
			return 0;
	}
	
	/// <summary>
	/// Ignores objects that are not prop boxes or that lack "sop_id". The mapping is removed at
	/// once, so GetSOID returns 0 until the respawn.
	/// </summary>
	public virtual void NotifyTrigger(SceneObject sceneObj)
	{
		if ( !IsListenPropBox() )
			return;
		if ( sceneObj.GetTemplate().mType != (int)SceneObjectType.PROP_BOX )
			return;
		if ( !sceneObj.GetUserParam().HasParam("sop_id") )
			return;
		LostBoxData lostBox = new LostBoxData();
		lostBox.mID = sceneObj.GetUserParam().GetInt("sop_id");
		lostBox.mLostTime = 0;
		mLostBoxList.Add ( lostBox );
		mSODictionry.Remove( lostBox.mID );
	}
	
	public virtual void Main()
	{}

}
