/*
 * Defines effect table rows (ID, name and prefab path), an ascending-ID comparer and a manager.
 * The manager loads config/effect.csv at construction, sorts the rows by ID and serves
 * binary-search lookups by ID and linear lookups by name. The array starts empty rather than null,
 * so an empty file makes every lookup return null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class EffectData
{
    public int mID;

    public string mName;

    public string mPrefabPath;

    public EffectData(int id, string name, string path)
    {
        this.mID = id;
        this.mName = name;
        this.mPrefabPath = path;
    }
}

[Serializable]
public class EffectDataComparer : IComparer<EffectData>
{
    /// <summary>
    /// Orders rows by ascending ID. Equal IDs compare as 0, and List.Sort is unstable, so
    /// duplicates end up in no fixed order.
    /// </summary>
    public virtual int Compare(EffectData a, EffectData b)
    {
        if (a.mID == b.mID)
        {
            return 0;
        }
        if (a.mID > b.mID)
        {
            return 1;
        }
        return -1;
    }
}

[Serializable]
public class EffectDataManager
{
    private EffectData[] mEffectData = new EffectData[0];

    public EffectDataManager()
    {
        LoadTable();
    }

    /// <summary>
    /// Binary search relying on LoadTable's ascending sort. Example with IDs [1,4,6,8] and id 5:
    /// mid 1 holds 4, so low becomes 2; mid 2 holds 6, so high becomes 1; the loop ends and null is
    /// returned.
    /// </summary>
    public virtual EffectData GetData(int id)
    {
        int num = this.mEffectData.Length;
        if (num > 0)
        {
            int num2 = 0;
            int num3 = 0;
            int num4 = num - 1;
            while (num2 <= num4)
            {
                num3 = num2 + ((num4 - num2) >> 1);
                if (mEffectData[num3].mID == id) return mEffectData[num3];
                if (mEffectData[num3].mID > id) num4 = num3 - 1;
                else                            num2 = num3 + 1;
            }
        }

        return null;
    }

    /// <summary>
    /// The first exact match by name wins; null if none.
    /// </summary>
    public virtual EffectData GetDataByName(string name)
    {
        int num;
        for (num = 0; num < this.mEffectData.Length; num = num + 1)
            if (mEffectData[num].mName == name) return mEffectData[num];
        return null;
    }

    private void LoadTable()
    {
        List<EffectData> list = new List<EffectData>();
        for (Csv csv = new Csv("config/effect.csv"); csv.CanRead(); csv.NextLine())
        {
            // Columns are read in this order: ID, name and prefab path.
            EffectData item = new EffectData(csv.ReadInt(), csv.ReadString(), csv.ReadString());
            list.Add(item);
        }
        // With no rows, the initial empty array stays in place.
        if (list.Count > 0)
        {
            if (list.Count > 1)
            {
                list.Sort(new EffectDataComparer());
            }
            this.mEffectData = list.ToArray();
        }
    }

    public virtual void Main() {}
}
