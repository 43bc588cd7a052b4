/*
 * Loads pet settings from config/pet.csv once, in the PetDataManager constructor; each row gives
 * an ID, a prefab path and four integers in constructor order. The rows are sorted by ID with
 * PetDataComparer and stored in an array that GetData binary-searches.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class PetData
{
    //自动读上来的成员变量
    public int mID;
    public string mPrefabPath;

    //宠物参数
    public int mEnginePower;        //引擎力度
    public int mTurnVelocity;       //转向速度
    public int mDriftTurnVelocity;  //漂移转向速度
    public int mN2OLife;            //N20的持续时间

    public PetData(int id,
                    string path,
                    int power,
                    int turn,
                    int driftTurn,
                    int n2o)
    {
        mID = id;
        mPrefabPath = path;
        mEnginePower = power;
        mTurnVelocity = turn;
        mDriftTurnVelocity = driftTurn;
        mN2OLife = n2o;
    }
    //获取配置编号
    public virtual int GetID()
    {
        return mID;
    }
    public virtual string GetPrefabPath()
    {
        return mPrefabPath;
    }

};

//角色比较器
[Serializable]
public class PetDataComparer : IComparer<PetData>
{
    //从小到大 照编号
    public virtual int Compare(PetData a, PetData b)
    {
        // Orders by ascending ID; after the equality test the <= works as <. Null arguments throw.
        if (a.GetID() == b.GetID())
            return 0;
        if (a.GetID() <= b.GetID())
            return -1;
        return 1;
    }

};
[Serializable]
public class PetDataManager
{
    readonly string CONFIG_PATH;
    PetData[] mPetData;

    public PetDataManager()
    {
        CONFIG_PATH = "config/pet.csv";
        LoadTable();
    }
    public virtual PetData GetData(int id)
    {
        // An empty table leaves mPetData null, which counts as zero length, so every lookup
        // returns null.
        int n = mPetData != null ? mPetData.Length : 0;
        if (n > 0)
        {//2分查找，提高速度
            int l = 0;
            int j = 0;
            int i = n - 1;
            while (l <= i)
            {
                // Midpoint taken as l plus half the span. Example: IDs 1, 3, 5, 7 and a search for
                // 5 give j = 1 (3 < 5, so l = 2), then j = 2 finds it. With duplicate IDs any one
                // of them may be returned.
                j = l + ((i - l) >> 1);
                if (mPetData[j].GetID() == id)
                {
                    return mPetData[j];
                }
                else if (mPetData[j].GetID() > id)
                {
                    i = j - 1;
                }
                else
                {
                    l = j + 1;
                }
            }
        }

        return null;
    }

    private void LoadTable()
    {
        List<PetData> PetDatas = new List<PetData>();
        Csv csv = new Csv(CONFIG_PATH);
        while (csv.CanRead())
        {
            // Arguments are evaluated left to right, so the columns must be ID, prefab path,
            // engine power, turn speed, drift turn speed and N2O duration.
            PetDatas.Add(new PetData(
                            csv.ReadInt(),
                            csv.ReadString(),
                            csv.ReadInt(),
                            csv.ReadInt(),
                            csv.ReadInt(),
                            csv.ReadInt()));
            csv.NextLine();
        }
        if (PetDatas.Count > 0)
        {
            // Sorting is what makes the binary search in GetData valid; rows may appear in any
            // order in the file.
            if (PetDatas.Count > 1)
            {
                PetDatas.Sort(new PetDataComparer());
            }
            //mPetData 设置大小为PetDatas的大小, 拷贝PetDatas到mPetData
            mPetData = PetDatas.ToArray();
        }
        csv.Close();
    }
}
