/*
 * Loads the racing game's level configuration and answers track-geometry queries over it.
 * LevelDataManager reads the level table and the per-mode map lists from CSV, sorts levels by id
 * and finds them by binary search. LevelManager turns one LevelData into a Level, which reads
 * start, check, zone and AI points from files named by mSettingName, spawns zone objects, and
 * derives each checkpoint's distance to checkpoint 0 and the lap length. Level's walk methods then
 * follow next/prev checkpoint links to project positions, rotations and ids along the track.
 * LoadingBgManager loads loading-screen entries the same sorted way, and MatchBeginCountDown times
 * the pre-race countdown effect and notification.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Level
{
    /// <summary>
    /// Index in every point array is the point id: the GetXxData accessors look points up by array
    /// position, and link ids from GetNextPointId/GetPrevPointId are resolved the same way.
    /// </summary>
    StartPoint[]			mStartPointList;
    CheckPoint[]			mCheckPointList;
    /// <summary>
    /// Read from the checkpoint file by the reader alongside the list; Level only stores and
    /// returns it.
    /// </summary>
    int						mFinalCheckpointId;
    SceneObjectPoint[]		mZonePointList;
    SceneObjectPoint[]		mPropPointList;
    LevelData				mLevelData;
    /// <summary>
    /// Shortest forward route from checkpoint 0 back to itself, set by CalculateRestDistance; stays
    /// 999999 when checkpoint 0 has no resolvable next point.
    /// </summary>
    float					mLapLength;
    /// <summary>
    /// Filled from the same checkpoints path as mCheckPointList but walked only through
    /// GetAICpData, so AI rest distances and depths are written on these objects.
    /// </summary>
    CheckPoint[]			mAIpointList;
    int						mFinalAIpointId;

    /// <summary>
    /// All loading is synchronous and happens here, so a Level is fully usable once constructed;
    /// prop points are the exception and load later through LoadPropPointData.
    /// </summary>
    public Level(LevelData levelData)
    {
        mLevelData = levelData;

        //加载地图环境配置文件
        LoadStartPointFromResource("config/startpoints/"+mLevelData.mSettingName);
        // Rest distances below need this list, so it must be loaded before CalculateRestDistance
        // runs.
        LoadCpDataFromResource("config/checkpoints/"+mLevelData.mSettingName);
        LoadZonePointFromResource("config/zonepoints/"+mLevelData.mSettingName);
        // Runs right after the zone list is read; zone objects are spawned as soon as the level is
        // built.
        CreateZonePointObject();
        LoadAIpointFromResource("config/checkpoints/"+mLevelData.mSettingName);

        //计算路径点距终点的距离
        CalculateRestDistance();
        //计算 AI 路径点距终点的的距离
        CalculateAIRestDistance();
    }

    /// <summary>
    /// Each loader creates a reader, takes the array it returns and closes the reader before
    /// returning; the array may be null, which every accessor tolerates.
    /// </summary>
    void LoadStartPointFromResource(string filepath)
    {       
        StartPointReader reader = new StartPointReader();
        mStartPointList = reader.Load(filepath);
        reader.Close();
    }

    void LoadCpDataFromResource(string filepath)
    {       
        CheckPointReader reader = new CheckPointReader();
        mCheckPointList = reader.Load(filepath);
        mFinalCheckpointId = reader.LoadFinalCheckPointFromResource(filepath);
        reader.Close();
    }
    
    void LoadAIpointFromResource(string filepath)
    {       
        CheckPointReader reader = new CheckPointReader();
        mAIpointList = reader.Load(filepath);
        mFinalAIpointId = reader.LoadFinalCheckPointFromResource(filepath);
        reader.Close();
    }

    void LoadZonePointFromResource(string filepath)
    {       
        SceneObjectPointReader reader = new SceneObjectPointReader();
        mZonePointList = reader.Load(filepath);
        reader.Close();
    }
    
    void LoadPropPointFromResource(string filepath)
    {
        SceneObjectPointReader reader = new SceneObjectPointReader();
        mPropPointList = reader.Load(filepath);
        reader.Close();
    }

    /// <summary>
    /// Null entries in the list are skipped. The descriptor carries only the template id with
    /// mInitPosNRot cleared, so the point's position and rotation are not passed on.
    /// </summary>
    void CreateZonePointObject()
    {
        if(mZonePointList == null) return;

        for(int i = 0; i < mZonePointList.Length; ++i){
            SceneObjectPoint soPoint = mZonePointList[i];
            if(soPoint != null){
                SODesc soDesc = new SODesc();
                soDesc.mTemplateID = soPoint.mTemplateID;
                soDesc.mInitPosNRot = false;
                G.SceneObjectMgr.CreateSceneObject(soDesc);
            }
        }
    }

    /// <summary>
    /// Unlike the zone loop, this passes the point's position and rotation into the descriptor.
    /// </summary>
    void CreateSceneObject(SceneObjectPoint soPoint)
    {
        SODesc soDesc = new SODesc();
        soDesc.mTemplateID = soPoint.mTemplateID;
        soDesc.mInitPosition = soPoint.mPoint;
        soDesc.mInitRotation = soPoint.mRotation;
        G.SceneObjectMgr.CreateSceneObject(soDesc);
    }

    /// <summary>
    /// Treats checkpoint 0 as the finish with rest distance 0, walks prev links backward to give
    /// each point its longest distance to it, walks next links forward to number depths, and then
    /// derives the lap length.
    /// </summary>
    void CalculateRestDistance()
    {
        if (mCheckPointList == null) return;
        if (mCheckPointList.Length <= 0) return;
        CheckPoint rootPoint = mCheckPointList[0];
        if (rootPoint == null) return;
        rootPoint.SetRestDistance(0);
        int index = 0;
        CheckPoint child = null;
        //往后取
        for (index = 0; index < rootPoint.GetPrevCount(); ++index) {
            child = GetCpData(rootPoint.GetPrevPointId(index));
            if (child == null) continue;
            // Base and root are both checkpoint 0 here, so each direct predecessor gets its
            // straight-line distance to checkpoint 0.
            RecursiveCaculateRestDistance(1, child, rootPoint, rootPoint);
        }
        //往前取
        rootPoint.SetDeepDegree(0);
        for (index = 0; index < rootPoint.GetNextCount(); ++index) {
            child = GetCpData(rootPoint.GetNextPointId(index));
            if (child == null) continue;
            RecursiveCaculateDeep(1, child, rootPoint);
        }
        //计算赛道全长
        mLapLength = 999999.0f;
        for (index = 0; index < rootPoint.GetNextCount(); ++index) {
            child = GetCpData(rootPoint.GetNextPointId(index));
            if (child == null) continue;
            float tmp = (rootPoint.GetPoint() - child.GetPoint()).magnitude + child.GetRestDistance();
            mLapLength = tmp >= mLapLength ? mLapLength : tmp;            
        }
    }

    /// <summary>
    /// Rest distance of target = distance to base + base's rest distance, kept only when larger
    /// than the stored value, so a point reached by several backward paths ends with the longest.
    /// Example: root at x=0, predecessor A at x=10 gets 10, A's predecessor B at (10,5,0) gets 5 +
    /// 10 = 15. Reaching the root again ends the walk; deep is passed along but not read.
    /// </summary>
    void RecursiveCaculateRestDistance(int deep, CheckPoint target, CheckPoint @base, CheckPoint root)
    {
        if (target == null) return;
        if (target == root) return;
        if (@base == null) return;
        float dis = (target.GetPoint() - @base.GetPoint()).magnitude + @base.GetRestDistance();
        // Strictly greater, so an equal distance from another path leaves the value as it is.
        if (dis > target.GetRestDistance()) target.SetRestDistance(dis);
        //往后取
        for (int index = 0; index < target.GetPrevCount(); ++index) {
            CheckPoint child = GetCpData(target.GetPrevPointId(index));
            if (child == null) continue;
            RecursiveCaculateRestDistance(deep + 1, child, target, root);
        }
    }
    
    /// <summary>
    /// Depth is the number of next hops from the root; it is overwritten, not maximised, so a point
    /// on several forward paths keeps the depth of the last path visited.
    /// </summary>
    void RecursiveCaculateDeep(int deep, CheckPoint target, CheckPoint root)
    {
        if (target == null) return;
        if (target == root) return;
        target.SetDeepDegree(deep);
        //往前取
        for (int index = 0; index < target.GetNextCount(); ++index) {
            CheckPoint child = GetCpData(target.GetNextPointId(index));
            if (child == null) continue;
            RecursiveCaculateDeep(deep + 1, child, root);
        }
    }

    /// <summary>
    /// Same backward rest-distance and forward depth passes as CalculateRestDistance, but over
    /// mAIpointList; no lap length is derived from it.
    /// </summary>
    void CalculateAIRestDistance()
    {
        if (mAIpointList == null) return;
        if (mAIpointList.Length <= 0) return;
        CheckPoint rootPoint = mAIpointList[0];
        if (rootPoint == null) return;
        rootPoint.SetRestDistance(0);
        int index = 0;
        CheckPoint child = null;
        //往后取
        for (index = 0; index < rootPoint.GetPrevCount(); ++index) {
            child = GetAICpData(rootPoint.GetPrevPointId(index));
            if (child == null) continue;
            RecursiveCaculateAIRestDistance(1, child, rootPoint, rootPoint);
        }
        //往前取
        rootPoint.SetDeepDegree(0);
        for (index = 0; index < rootPoint.GetNextCount(); ++index) {
            child = GetAICpData(rootPoint.GetNextPointId(index));
            if (child == null) continue;
            RecursiveCaculateAIDeep(1, child, rootPoint);
        }
    }
    
    /// <summary>
    /// Mirrors RecursiveCaculateRestDistance, resolving links through GetAICpData so the AI list is
    /// never mixed with the checkpoint list.
    /// </summary>
    void RecursiveCaculateAIRestDistance(int deep, CheckPoint target, CheckPoint @base, CheckPoint root)
    {
        if (target == null) return;
        if (target == root) return;
        if (@base == null) return;
        float dis = (target.GetPoint() - @base.GetPoint()).magnitude + @base.GetRestDistance();
        if (dis > target.GetRestDistance()) target.SetRestDistance(dis);
        //往后取
        for (int index = 0; index < target.GetPrevCount(); ++index) {
            CheckPoint child = GetAICpData(target.GetPrevPointId(index));
            if (child == null) continue;
            RecursiveCaculateAIRestDistance(deep + 1, child, target, root);
        }
    }
    
    void RecursiveCaculateAIDeep(int deep, CheckPoint target, CheckPoint root)
    {
        if (target == null) return;
        if (target == root) return;
        target.SetDeepDegree(deep);
        //往前取
        for (int index = 0; index < target.GetNextCount(); ++index) {
            CheckPoint child = GetAICpData(target.GetNextPointId(index));
            if (child == null) continue;
            RecursiveCaculateAIDeep(deep + 1, child, root);
        }
    }

    public virtual StartPoint[]	GetStartpointList()				{ return mStartPointList; }
    /// <summary>
    /// All point accessors return null (or 0 for counts) instead of throwing when the list is
    /// missing or the id is out of range, and callers rely on those null checks.
    /// </summary>
    public virtual StartPoint	GetSpData(int id)				{ return mStartPointList != null && (id >= 0 && id < mStartPointList.Length) ? mStartPointList[id] : null; }
    public virtual CheckPoint[]	GetCheckpointList()				{ return mCheckPointList;}
    public virtual CheckPoint	GetCpData(int id)				{ return mCheckPointList != null && (id >= 0 && id < mCheckPointList.Length) ? mCheckPointList[id] : null; }
    public virtual int			GetCpCount()					{ return mCheckPointList != null ? mCheckPointList.Length : 0; }

    public virtual bool				IsLoadProppData()				{ return mPropPointList != null; }
    public virtual SceneObjectPoint	GetProppData(int id)			{ return mPropPointList != null && (id >= 0 && id < mPropPointList.Length) ? mPropPointList[id] : null; }
    public virtual int				GetProppCount()					{ return mPropPointList != null ? mPropPointList.Length : 0; }

    /// <summary>
    /// True when some chain of next links starting at checkpoint 0 returns to checkpoint 0 with
    /// every intermediate id in the set. Example: 0→1→2→0 with set {1,2} is true; set {1} fails at
    /// 2. Checkpoint 0 itself need not be in the set.
    /// </summary>
    public virtual bool IsLapCheckPointsAllPassed(System.Collections.Generic.HashSet<int> allPassedCheckPointID)
    {
        return mCheckPointList.Length > 0 && GetCpData(0) != null ?
            System.Array.Exists(GetCpData(0).mNextPoint, bpoint => _RecursiveLapPassedCheck(bpoint, allPassedCheckPointID, 1)) :
            false;
    }

    bool _RecursiveLapPassedCheck(int cpId, System.Collections.Generic.HashSet<int> allPassedCheckPointID, int deepCheck)
    {
        // Caps the recursion at 1000 links so a loop in the configuration that never reaches 0
        // returns false instead of recursing without end.
        if (deepCheck > 1000) return false;	//死循环过渡
        // Tested before the set lookup, so reaching id 0 ends the chain successfully whatever the
        // set holds.
        if (cpId == 0) return true;
        if (!allPassedCheckPointID.Contains(cpId)) return false;
        CheckPoint acp = GetCpData(cpId);
        if (acp == null) return false;
        foreach(int nextId in acp.mNextPoint) {
            if (_RecursiveLapPassedCheck(nextId, allPassedCheckPointID, deepCheck + 1)) {
                return true;
            }//next
        }//each
        return false;
    }

    public virtual LevelData	GetLevelData()					{ return mLevelData; }
    public virtual float		GetRaceLapLength()				{ return mLapLength; }

    //通过检查点ID 找到 此ID 向后或向前 distance 距离的点坐标
    public virtual Vector3 GetLocationFromCheckPoint(int id, Vector3 loc, float distance, bool random)
    {
        // The input position is the fallback result: it is returned when distance is 0, the start
        // point is missing, links run out, or 500 steps pass without covering the distance.
        Vector3 tmp = loc;
        int deeplimit = 0;	//防止配置问题 死循环过渡
        float tmpDistance = 0;
        Vector3 tmpLoc = loc;

        // Forward walk: each step adds the projection of (next point − current position) onto the
        // segment direction, so the first step measures only what lies ahead of loc. Example: cp
        // at x=0, next at x=10, loc x=2, distance 5: the sum is 8, overshoot 3, result x=7.
        if(distance > 0) {
            CheckPoint cp = GetCpData(id);
            if(cp == null) return tmp;
            while(tmpDistance < distance && deeplimit < 500) {
                // The random flag only changes which next branch is taken; otherwise the first
                // listed next point is followed.
                CheckPoint ncp = GetCpData(random ? cp.RandomNextPointId() : cp.GetNextPointId(0));
                if(ncp == null) break;
                Vector3 dir = ncp.mPoint - cp.mPoint;
                dir.Normalize();
                tmpDistance += Vector3.Dot(ncp.mPoint - tmpLoc, dir);
                if(tmpDistance >= distance) {
                    // Backs off from the segment's end point by the overshoot along the segment
                    // direction.
                    tmp = ncp.mPoint - dir * (tmpDistance - distance);
                    break;
                }else{
                    cp = ncp;
                    tmpLoc = cp.mPoint;
                }
                ++deeplimit;
            }
        }else if(distance < 0) {
            CheckPoint ncp = GetCpData(id);
            if(ncp == null) return tmp;
            CheckPoint cp = GetCpData(random ? ncp.RandomNextPointId() : ncp.GetNextPointId(0));
            if(cp == null) return tmp;
            while(tmpDistance > distance && deeplimit < 500) {
                ncp = GetCpData(cp.GetPrevPointId(0));
                if(ncp == null) break;
                Vector3 dir = ncp.mPoint - cp.mPoint;
                dir.Normalize();
                // dir points backward, so points behind tmpLoc add a positive projection and
                // tmpDistance goes more negative.
                tmpDistance -= Vector3.Dot(ncp.mPoint - tmpLoc, dir);
                if(tmpDistance <= distance) {
                    tmp = ncp.mPoint - dir * (distance - tmpDistance);
                    break;
                }else{
                    cp = ncp;
                    tmpLoc = cp.mPoint;
                }
                ++deeplimit;
            }
        }
        return tmp;
    }
    
    //获取 loc 位置在 相对的检查点查一个检查点或后一个检查点 distance的朝向
    public virtual Quaternion GetRotationFromCheckPoint(int id, Vector3 loc, float distance, bool random)
    {
        Quaternion tmp = Quaternion.identity;
        int deeplimit = 0;
        float tmpDistance = 0;
        Vector3 tmpLoc = loc;

        if(distance > 0) {
            CheckPoint cp = GetCpData(id);
            if(cp == null) return tmp;
            while(tmpDistance < distance && deeplimit < 500) {
                CheckPoint ncp = GetCpData(random ? cp.RandomNextPointId() : cp.GetNextPointId(0));
                if(ncp == null) break;
                Vector3 dir = ncp.mPoint - cp.mPoint;
                dir.Normalize();
                tmpDistance += Vector3.Dot(ncp.mPoint - tmpLoc, dir);
                if(tmpDistance >= distance) {
                    // Fixed factor 0.5: the result does not depend on where along the segment the
                    // distance falls.
                    tmp = Quaternion.Lerp(cp.mRotation, ncp.mRotation, 0.5f);
                    break;
                }else{
                    cp = ncp;
                    tmpLoc = cp.mPoint;
                }
                ++deeplimit;
            }
        }else if(distance < 0) {
            CheckPoint ncp = GetCpData(id);
            if(ncp == null) return tmp;
            CheckPoint cp = GetCpData(random ? ncp.RandomNextPointId() : ncp.GetNextPointId(0));
            if(cp == null) return tmp;
            while(tmpDistance > distance && deeplimit < 500) {
                ncp = GetCpData(cp.GetPrevPointId(0));
                if(ncp == null) break;
                Vector3 dir = ncp.mPoint - cp.mPoint;
                dir.Normalize();
                tmpDistance -= Vector3.Dot(ncp.mPoint - tmpLoc, dir);
                if(tmpDistance <= distance) {
                    tmp = Quaternion.Lerp(cp.mRotation, ncp.mRotation, 0.5f);
                    break;
                }else{
                    cp = ncp;
                    tmpLoc = cp.mPoint;
                }
                ++deeplimit;
            }
        }
        return tmp;
    }

    //获取 loc 位置在 相对的检查点查一个检查点或后一个检查点 distance 的检查点ID
    public virtual int GetCPIDFromCheckPoint(int id, Vector3 loc, float distance, bool random)
    {
        int tmp = id;
        Vector3 pos = loc;
        int deeplimit = 0;
        float tmpDistance = 0;
        Vector3 tmpLoc = loc;

        if(distance > 0) {
            CheckPoint cp = GetCpData(id);
            if(cp == null) return tmp;
            while(tmpDistance < distance && deeplimit < 500) {
                CheckPoint ncp = GetCpData(random ? cp.RandomNextPointId() : cp.GetNextPointId(0));
                if(ncp == null) break;
                Vector3 dir = ncp.mPoint - cp.mPoint;
                dir.Normalize();
                tmpDistance += Vector3.Dot(ncp.mPoint - tmpLoc, dir);
                if(tmpDistance >= distance) {
                    pos = ncp.mPoint - dir * (tmpDistance - distance);
                    // Forward case yields the segment's starting point, the one just before the
                    // target position.
                    tmp = cp.mID;
                    break;
                }else{
                    cp = ncp;
                    tmpLoc = cp.mPoint;
                }
                ++deeplimit;
            }
        }else if(distance < 0) {
            CheckPoint ncp = GetCpData(id);
            if(ncp == null) return tmp;
            // Unlike the location and rotation walks, the backward case here starts from id's
            // first prev point and ignores the random flag.
            CheckPoint cp = GetCpData(ncp.GetPrevPointId(0));
            if(cp == null) return tmp;
            while(tmpDistance > distance && deeplimit < 500) {
                ncp = GetCpData(cp.GetPrevPointId(0));
                if(ncp == null) break;
                Vector3 dir = ncp.mPoint - cp.mPoint;
                dir.Normalize();
                tmpDistance -= Vector3.Dot(ncp.mPoint - tmpLoc, dir);
                if(tmpDistance <= distance) {
                    pos = ncp.mPoint - dir * (distance - tmpDistance);
                    // Backward case yields the segment's far end, the checkpoint behind the target
                    // position.
                    tmp = ncp.mID;
                    break;
                }else{
                    cp = ncp;
                    tmpLoc = cp.mPoint;
                }
                ++deeplimit;
            }
        }
        return tmp;
    }

    public virtual SceneObjectPoint[] GetPropPointList(){ return mPropPointList; }
    
    /// <summary>
    /// Builds the path from the same config prefix scheme as the constructor; LevelManager calls
    /// this only when no prop list is loaded yet, so props are read once per level.
    /// </summary>
    public virtual void LoadPropPointData()
    {
        if(mLevelData == null) return;
        LoadPropPointFromResource("config/proppoints/"+mLevelData.mSettingName);
    }

    public virtual CheckPoint[]	GetAIPointList()				{ return mAIpointList;}
    /// <summary>
    /// AI point lookups are independent of the checkpoint list, so ids here index mAIpointList
    /// only.
    /// </summary>
    public virtual CheckPoint	GetAICpData(int id)				{ return mAIpointList != null && (id >= 0 && id < mAIpointList.Length) ? mAIpointList[id] : null; }
    public virtual int			GetFinalCheckPointId()			{ return mFinalCheckpointId; }
    public virtual int			GetFinalAIPointId()				{ return mFinalAIpointId;}

    public virtual void Main(){}
}


[System.Serializable]
public class LevelData
{
    //关卡ID
    public int			mLevelID;
    //关卡名字ID
    public string		mLevelName;
    //关卡场景名字
    public string		mLevelSceneName;
    //关卡总圈数
    public int			mTotalLap;
    //关卡配置文件名
    public string		mSettingName;
    //星级数量
    public int			mStarNumber;
    //加载屏类型
    public int	        mLoadingBgType;
    //背景音乐ID
    public ESndBgMusic	mMusicID;

    //阻碍距离
    public int          mHinderDistance;

    //赛道贴图
    private Texture2D   mMapImage;
    //小图
    private Texture2D   mMapSmallImage;

    public LevelData()
    {
    }

    /// <summary>
    /// Copies every table field but no textures, so each copy loads its own map images lazily on
    /// first request.
    /// </summary>
    public LevelData(LevelData other)
    {
        mLevelID		    = other.mLevelID;
        mLevelName		    = other.mLevelName;
	    mLevelSceneName     = other.mLevelSceneName;
        mTotalLap		    = other.mTotalLap;
        mSettingName	    = other.mSettingName;
        mStarNumber         = other.mStarNumber;
        mLoadingBgType      = other.mLoadingBgType;
        mMusicID            = other.mMusicID;
        mHinderDistance     = other.mHinderDistance;
        mMapImage           = null;
    }

    public virtual int    GetLevelID()      { return mLevelID; }
    public virtual string GetLevelName()    { return mLevelName; }
    public virtual string GetSceneName()    { return mLevelSceneName; }
    public virtual int    GetTotalLap()     { return mTotalLap; }
    public virtual int    GetStarNumber()   { return mStarNumber; }
    public virtual int    GetHinderDistance() { return mHinderDistance; }
    public virtual int    GetLoadingBgType() { return mLoadingBgType; }
    /// <summary>
    /// Big map texture is keyed by mSettingName. It is cached only after a successful load, so a
    /// missing texture is looked up again on every call and null is returned.
    /// </summary>
    public virtual Texture2D GetMapTexture(){
        if(mMapImage == null)
        {
            Texture2D texture = ObjectLoader.LoadTexture2D("UiTexture/Map/Big/"+mSettingName);
            if(texture)
                mMapImage = texture;
        }
        return mMapImage;
    }

    /// <summary>
    /// Small map texture is keyed by the scene name, not the setting name; same
    /// load-once-on-success caching.
    /// </summary>
    public virtual Texture2D GetMapSmallTexture(){
        if(mMapSmallImage == null)
        {
            Texture2D texture = ObjectLoader.LoadTexture2D("UiTexture/Map/Small/"+GetSceneName());
            if(texture)
                mMapSmallImage = texture;
        }
        return mMapSmallImage;
    }

    /// <summary>
    /// Example: scene name "Track" gives "UiTexture/Map/ListButton/Track/Track".
    /// </summary>
    public virtual string GetMapListButtonPath()
    {
        return "UiTexture/Map/ListButton/" + GetSceneName() + "/" + GetSceneName();
    }
}

[System.Serializable]
public class LevelDataManager
{
    public const string SCENE_MAIN_MENU = "MainMenu";
    public const string SCENE_STANDALONE_MAIN = "StandaloneMain";
    public const string SCENE_ONLINE_MAIN = "OnlineMain";

    //关卡数据文件地址
    const string LEVEL_DATA_PATH = "config/level.csv";
    //加速车模式开放地图
    const string LEVEL_SPEED_MODE_PATH = "config/SpeedModeLevel.csv";
    //道具车模式开放地图
    const string LEVEL_ITEM_MODE_PATH = "config/ItemModeLevel.csv";
    //检查点配表路径
    public const string CHECKPOINT_FILE_PATH = "config/checkpoints/";
    //起始点配表路径
    public const string STARTPOINT_FILE_PATH = "config/startpoints/";
    //道具点配表路径
    public const string PROPPOINT_FILE_PATH = "config/proppoints/";
    //场景对象点配表路径
    public const string ZONEPOINT_FILE_PATH = "config/zonepoints/";

    /// <summary>
    /// Orders levels by ascending mLevelID; GetData's binary search depends on the array being
    /// sorted this way.
    /// </summary>
    [System.Serializable]
    public class LevelDataComparer : System.Collections.Generic.IComparer<LevelData>
    {
        public virtual int Compare(LevelData a, LevelData b)
        {
            if (a.mLevelID == b.mLevelID) return 0;
            if (a.mLevelID > b.mLevelID) return 1;
            return -1;
        }
    }

    LevelData[]  mLevelData;
    string[]     mSpeedModeLevel;
    string[]     mItemModeLevel;

    /// <summary>
    /// The whole table is read when the manager is built, so lookups never touch the file
    /// afterwards.
    /// </summary>
    public LevelDataManager()
    {
        LoadTable();
    }

    /// <summary>
    /// Binary search over mLevelData sorted by id. Example: ids [1,3,5,8], looking for 5: index 1
    /// holds 3 so low becomes 2, index 2 holds 5 and is returned. With duplicate ids whichever
    /// match is hit first is returned; null if none.
    /// </summary>
    public virtual LevelData GetData(int id)
    {
        int length = mLevelData.Length;
        if (length < 0)
            return null;
        int low = 0;
        int index = 0;
        int high = length - 1;
        while (low <= high)
        {
            index = low + ((high - low) >> 1);
            if (mLevelData[index].mLevelID == id)
            {
                return mLevelData[index];
            }
            else if (mLevelData[index].mLevelID > id)
                high = index - 1;
            else
                low = index + 1;
        }
        return null;
    }

    public virtual LevelData GetDataByIndex(int index)
    {
        return (index >= 0 && index < mLevelData.Length) ? mLevelData[index] : null;
    }

    /// <summary>
    /// Linear scan, since the array is sorted by id rather than scene name; returns the first level
    /// with that scene name.
    /// </summary>
    public virtual LevelData GetDataBySceneName(string name)
    {
        for (int i = 0; i < mLevelData.Length; ++i)
        {
            if (mLevelData[i].GetSceneName() == name)
            {
                return mLevelData[i];
            }
        }

        return null;
    }

    public virtual int GetDataCount()
    {
        return (mLevelData != null) ? mLevelData.Length : 0;
    }

    public virtual int GetSpeedLevelCount()
    {
        return (mSpeedModeLevel != null) ? mSpeedModeLevel.Length : 0;
    }

    public virtual string[] GetSpeedLevelList()
    {
        return mSpeedModeLevel;
    }

    public virtual int GetItemLevelCount()
    {
        return (mItemModeLevel != null) ? mItemModeLevel.Length : 0;
    }

    public virtual string[] GetItemLevelList()
    {
        return mItemModeLevel;
    }

    /// <summary>
    /// Columns per row in order: id, name, scene name, setting name, total laps, star count,
    /// loading background type, music name, hinder distance.
    /// </summary>
    void LoadTable()
    {
        // One scratch object is refilled per row and copied with the copy constructor before being
        // added, so each list entry is a distinct LevelData.
        LevelData data = new LevelData();
        System.Collections.Generic.List<LevelData> list = new System.Collections.Generic.List<LevelData>();
        Csv csv = new Csv(LEVEL_DATA_PATH);
        while (csv.CanRead())
        {
            data.mLevelID			= csv.ReadInt();
            data.mLevelName			= csv.ReadString();
            data.mLevelSceneName    = csv.ReadString();
            data.mSettingName		= csv.ReadString();
            data.mTotalLap			= csv.ReadInt();
            data.mStarNumber		= csv.ReadInt();
            data.mLoadingBgType     = csv.ReadInt();
            string tmp				= csv.ReadString();
            // The music column is read as text and mapped to the enum through SoundManager.
            data.mMusicID			= SoundManager.GetBgMusicId(tmp);
            data.mHinderDistance    = csv.ReadInt();
            list.Add(new LevelData(data));
            csv.NextLine();
        }
        // With no rows mLevelData stays null, and GetDataCount reports 0.
        if(list.Count > 0)
        {
            if(list.Count > 1)
                list.Sort(new LevelDataComparer());
            mLevelData = list.ToArray();
        }

        // Each mode file contributes only the first column of each row; an empty file leaves the
        // matching array null, reported as count 0.
        System.Collections.Generic.List<string> strList = new System.Collections.Generic.List<string>();
        csv = new Csv(LEVEL_SPEED_MODE_PATH);
        while (csv.CanRead()){
            strList.Add(csv.ReadString());
            csv.NextLine();
        }
        if(strList.Count > 0)
            mSpeedModeLevel = strList.ToArray();

        strList = new System.Collections.Generic.List<string>();
        csv = new Csv(LEVEL_ITEM_MODE_PATH);
        while (csv.CanRead()){
            strList.Add(csv.ReadString());
            csv.NextLine();
        }
        if(strList.Count > 0)
            mItemModeLevel = strList.ToArray();
    }

    public virtual void Main(){}
}

[System.Serializable]
public class LevelManager
{
    Level		mCurLevel;
    float		mCountDownTime;		//关卡时间
    bool		mIsFinish;			//比赛是否结束

    public LevelManager()
    {
        mCurLevel = null;
        mCountDownTime = 0;
        mIsFinish = false;
    }

    /// <summary>
    /// Time and finish flag are only stored here; LoadLevel resets both to 0 and false.
    /// </summary>
    public virtual void SetCountDownTime(float time){ mCountDownTime = time; }
    public virtual float GetCountDownTime(){ return mCountDownTime; }
    public virtual void	SetFinish(bool fin){ mIsFinish = fin; }
    public virtual bool IsFinish(){ return mIsFinish; }

    /// <summary>
    /// Clears the current level before the lookup, so a failed load leaves no level loaded rather
    /// than the previous one.
    /// </summary>
    public virtual bool LoadLevel(int id)
    {
        mCurLevel = null;
        LevelData leveldata = G.LevelDataMgr.GetData(id);
        if (leveldata == null)
        {
            Debug.LogError("LevelManager: Can't Load level: "+id);
            return false;
        }
        return LoadLevel(leveldata);
    }

    public virtual bool LoadLevel(LevelData levelData)
    {
        // Constructing Level performs all the file reads and zone object creation, so this call
        // does the heavy lifting of a level load.
        mCurLevel = new Level(levelData);
        mCountDownTime = 0;
        mIsFinish = false;
        return true;
    }

    /// <summary>
    /// Music is stopped before the level reference is dropped.
    /// </summary>
    public virtual void UnLoadLevel()
    {
        StopCurLevelMusic();
        mCurLevel = null;
    }

    /// <summary>
    /// Returns false only when no level is loaded; a level whose props are already loaded still
    /// returns true without reloading.
    /// </summary>
    public virtual bool LoadLevelPropPoint()
    {
        if(mCurLevel != null){
            if(!mCurLevel.IsLoadProppData())
                mCurLevel.LoadPropPointData();
            return true;
        }
        return false;
    }
    
    /// <summary>
    /// Needs a loaded level, since its LevelData is read directly. The None and Max enum values
    /// both mean no track music and stop playback instead.
    /// </summary>
    public virtual void PlayCurLevelMusic()
    {
        LevelData _leveldata = mCurLevel.GetLevelData();
        if(_leveldata.mMusicID != ESndBgMusic.None && _leveldata.mMusicID != ESndBgMusic.Max)
            G.BgMusicPlayer.Play(_leveldata.mMusicID);
        else
            G.BgMusicPlayer.Stop();
    }
    
    public virtual void StopCurLevelMusic()
    {
        G.BgMusicPlayer.Stop();
    }

    public virtual Level GetCurrentLevel(){ return mCurLevel; }

    public virtual void Main(){}
}

[System.Serializable]
public class LoadingBgData
{
    //加载屏索引ID
    public int              mBgId;
    //加载屏贴图资源路径
    public string           mBgTexturePath;
    public string           mBarTexturePath;

    public Vector2          mBarPos;

    public LoadingBgData()
    {
    }

    /// <summary>
    /// Copying lets LoadTable reuse one scratch object per row while each list entry stays
    /// separate.
    /// </summary>
    public LoadingBgData(LoadingBgData other)
    {
        mBgId               = other.mBgId;
        mBgTexturePath      = other.mBgTexturePath;
        mBarTexturePath     = other.mBarTexturePath;
        mBarPos             = other.mBarPos;
    }

    /// <summary>
    /// No caching: each call loads the texture again; an empty path yields null without a load.
    /// </summary>
    public virtual Texture2D GetBgTexture()
    {
        return (mBgTexturePath.Length > 0) ? ObjectLoader.LoadTexture2D(mBgTexturePath) : null;
    }

    public virtual Texture2D GetBarTexture()
    {
        return (mBarTexturePath.Length > 0) ? ObjectLoader.LoadTexture2D(mBarTexturePath) : null;
    }

    public virtual Vector2 GetBarPos()
    {
        return mBarPos;
    }
}

[System.Serializable]
public class LoadingBgManager
{
    [System.Serializable]
    public class LoadingBgDataComparer : System.Collections.IComparer
    {
        /// <summary>
        /// Casts both arguments with as, so they are expected to be LoadingBgData; the list is
        /// passed to Sort as a method group delegate.
        /// </summary>
        public virtual int Compare(object a, object b)
        { 
            // Equal ids compare as 0.
            return (a as LoadingBgData).mBgId.CompareTo((b as LoadingBgData).mBgId);
        }
    }

    LoadingBgData[] mLoadingBgData;

    public LoadingBgManager()
    {
        LoadTable();
    }

    /// <summary>
    /// Binary search by mBgId over the array sorted in LoadTable; returns null when the table is
    /// missing, empty or lacks the id.
    /// </summary>
    public virtual LoadingBgData GetData(int id)
    {
        if(mLoadingBgData == null)
            return null;
        int length = mLoadingBgData.Length;
        if (length <= 0)
            return null;
        int low = 0;
        int index = 0;
        int high = length - 1;
        while (low <= high)
        {
            index = low + ((high - low) >> 1);
            if (mLoadingBgData[index].mBgId == id)
            {
                return mLoadingBgData[index];
            }
            else if(mLoadingBgData[index].mBgId > id)
                high = index - 1;
            else
                low = index + 1;
        }
        return null;
    }

    void LoadTable()
    {
        LoadingBgData data = new LoadingBgData();
        System.Collections.Generic.List<LoadingBgData> list = new System.Collections.Generic.List<LoadingBgData>();
        // Columns per row: background id, background texture path, bar texture path, bar position
        // as a Vector2.
        Csv csv = new Csv("config/LoadingBg.csv");
        while (csv.CanRead())
        {
            data.mBgId				        = csv.ReadInt();
            data.mBgTexturePath				= csv.ReadString();
            data.mBarTexturePath			= csv.ReadString();
            data.mBarPos				    = csv.ReadVector2();
            list.Add(new LoadingBgData(data));
            csv.NextLine();
        }
        // As in the level table, an empty file leaves the array null, which GetData handles.
        if(list.Count > 0)
        {
            if(list.Count > 1)
                list.Sort(new LoadingBgDataComparer().Compare);
            mLoadingBgData = list.ToArray();
        }
    }

    public virtual void Main(){}

}

//比赛倒计时
[System.Serializable]
public class MatchBeginCountDown
{
    /// <summary>
    /// Thresholds in seconds: the start notification fires after 3 s and the effect is removed
    /// after 4 s.
    /// </summary>
    float  COUNT_DOWN_TIME;
    float  COUNT_FIN_TIME;

    //总时间
    float	mTotalTime;
    //刻度时间
    float	mTickTime;
    //是否开始
    bool	mIsBegin;
    //是否倒数过程
    bool	mIsCounting;

    ScreenEffect						mEffect;
    INotifyMatchBeginCountDown			mNotify;

    /// <summary>
    /// The countdown is idle until Begin is called; mIsCounting starts true so the first pass past
    /// the threshold notifies.
    /// </summary>
    public MatchBeginCountDown(INotifyMatchBeginCountDown notify)
    {
        COUNT_DOWN_TIME = 3;
        COUNT_FIN_TIME = 4;
        mTotalTime = 0;
        mTickTime = 0;
        mIsBegin = false;
        mIsCounting = true;
        mEffect = null;
        mNotify = notify;

        //预载开始倒计时背景音效
        SEStartCountDown sse = new SEStartCountDown();
        sse = null;
    }

    /// <summary>
    /// Both comparisons are strict. Example: with 0.5 s frames the tick reaches 3.5 on the seventh
    /// frame, which notifies, and 4.5 on the ninth, which calls End and stops further updates.
    /// </summary>
    public virtual void Update(float deltaTime)
    {
        if(!mIsBegin)
            return;
        mTickTime += deltaTime;
        //运行倒计时
        if(mIsCounting && mTickTime > COUNT_DOWN_TIME) EndCountDownAndNotify();
        
        if(mTickTime > COUNT_FIN_TIME) End();
    }

    public virtual bool IsBegin(){ return mIsBegin; }

    /// <summary>
    /// The screen effect is attached only when a player camera with a Unity camera and its screen
    /// camera all exist; otherwise timing and notification still run without it.
    /// </summary>
    public virtual void Begin(){ 
        mIsBegin = true;
        mIsCounting = true;
        PlayerCamera pCam = G.CameraMgr.GetPlayerCamera();
        if(pCam != null){
            Camera cCam = pCam.GetCamera();
            if(cCam)
            {
                 ScreenCamera scrCam = G.ScreenEffectMgr.GetScreenCamera(cCam);
                 mEffect = new SEStartCountDown();
                if(scrCam != null) scrCam.AddEffect(mEffect);
            }
        }
    }
    /// <summary>
    /// Can also be called directly; it only flips the counting flag and forwards to the notify
    /// object, which may be null.
    /// </summary>
    public virtual void EndCountDownAndNotify(){ 
        mIsCounting = false;
        if (mNotify != null) mNotify.OnMatchBeginCountDown();
    }
    
    /// <summary>
    /// Looks the screen camera up again through the current player camera to detach the stored
    /// effect, then drops the reference even if no camera was found.
    /// </summary>
    public virtual void End(){
        mIsBegin = false;
        if(mEffect != null){
            PlayerCamera pCam = G.CameraMgr.GetPlayerCamera();
            if(pCam != null){
                Camera cCam = pCam.GetCamera();
                if(cCam)
                {
                    ScreenCamera scrCam = G.ScreenEffectMgr.GetScreenCamera(cCam);
                    if(scrCam != null)
                        scrCam.DelEffect(mEffect);
                }
            }
            mEffect = null;
        }
    }

    public virtual void Main(){}
}
