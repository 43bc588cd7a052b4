/*
 * Holds one car's fixed settings, copied straight from the constructor arguments, with getters and
 * a lazily loaded, cached logo texture.
 */
using UnityEngine;

[System.Serializable]
public class CraftData
{
    public int mID;
    public string mName;                //　car name
    public string mDisplayName;                //　car display name
    public string mPrefabPath;           //　prefab path
    public string mLowPrefabPath;
    public int mEngineJetCount;            //　引擎噴射次數
    public int mEnginePower;               //  引擎
    public int mTurnVelocity;              //  轉向
    public int mDriftTurnVelocity;         //  漂移
    public int mN2OLife;                   //  N2O
    public float mScale;
    public int mCarPrice;		//carPrice
    public string mDisplayLogo;	

    private Texture2D mLogoTexture = null;

    /// <summary>
    /// The torque argument is stored as mDriftTurnVelocity.
    /// </summary>
    public CraftData(int id, string name, string displayName, string path, string lowPath, int jetCount,
     int power, int turn, int torque, int n2o, float scale, int carPrice, string logoPath)
    {
        mID = id;
        mName = name;
        mDisplayName = displayName;
        mPrefabPath = path;
        mLowPrefabPath = lowPath;
        mEngineJetCount = jetCount;
        mEnginePower = power;
        mTurnVelocity = turn;
        mDriftTurnVelocity = torque;
        mN2OLife = n2o;
        mScale = scale;
        mCarPrice = carPrice;
        mDisplayLogo = logoPath;
    }

    public virtual string GetName()
    {
        return mName;
    }

    /// <summary>
    /// Loads the logo on the first call and caches it; a failed load logs an error, returns null
    /// and is tried again on the next call.
    /// </summary>
    public virtual Texture2D GetLogo()
    {
        if (!mLogoTexture)
        {
            mLogoTexture = ObjectLoader.LoadTexture2D(mDisplayLogo);
            if (!mLogoTexture)
            {
                Debug.LogError("Missing Logo-" + mDisplayLogo);
                return null;
            }
        }
        return mLogoTexture;
    }

    /// <summary>
    /// Turns the single scale value into a uniform vector.
    /// </summary>
    public virtual Vector3 GetScale()
    {
        return new Vector3(mScale, mScale, mScale);
    }

    public virtual int GetID()
    {
        return mID;
    }

    public virtual string GetPrefabPath()
    {
        return mPrefabPath;
    }

    public virtual string GetLowPrefabPath()
    {
        return mLowPrefabPath;
    }

    public virtual int GetEngineJetCount()
    {
        return mEngineJetCount;
    }
}
