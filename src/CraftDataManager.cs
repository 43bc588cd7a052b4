/*
 * Loads craft rows from a CSV config at construction, sorts them by ID and serves three lookups
 * over the resulting array: binary search by ID, linear scan by name and bounds-checked access by
 * position. The animation name translator is initialized before the table loads. When the CSV
 * yields no rows, mCraftData is never assigned and stays null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class CraftDataManager
{
    private readonly string CONFIG_PATH = "config/craft.csv";

    /// <summary>
    /// Kept in ascending ID order after LoadTable, since the binary search in GetData relies on
    /// that order.
    /// </summary>
    private CraftData[] mCraftData;

    public CraftDataManager()
    {
        CraftAnimTranslate.Init();
        LoadTable();
    }

    public virtual CraftData[] GetAllData()
    {
        return this.mCraftData;
    }

    public virtual CraftData GetDataByIndex(int index)
    {
        // Any index outside 0..Length-1, such as -1 or Length, gives null rather than an
        // exception.
        return (((unchecked((index >= 0) && (index < ((Array)this.mCraftData).Length)))) ? this.mCraftData[index] : null);
    }

    /// <summary>
    /// Binary search over the ID-sorted array. Example with IDs [3,7,9] and id 9: mid 1 holds 7,
    /// which is less than 9, so low becomes 2; mid 2 matches. An absent ID ends the loop and
    /// returns null.
    /// </summary>
    public virtual CraftData GetData(int id)
    {
        int num = ((Array)this.mCraftData).Length;


        if (num > 0)
        {
            int num2 = 0;
            int num3 = 0;
            int num4 = checked(num - 1);
            while (num2 <= num4)
            {
                // Taking the midpoint as low plus half the span, instead of (low+high)/2, keeps
                // the sum from overflowing.
                num3 = checked(num2 + ((num4 - num2) >> 1));
                if (mCraftData[num3].GetID() == id) return mCraftData[num3];
                if (mCraftData[num3].GetID() > id) num4 = checked(num3 - 1);
                else                               num2 = checked(num3 + 1);
            }
        }

        return null;
    }

    public virtual CraftData GetDataByName(string name)
    {
        int i = 0;
        while (i < ((Array)this.mCraftData).Length)
        {
            // The first exact, case-sensitive match wins.
            if (mCraftData[i].GetName() == name) return mCraftData[i];
            i = checked(i + 1);
        }
        return null;
    }

    private void LoadTable()
    {
        List<CraftData> list = new List<CraftData>();
        // The reads consume one line's columns in order: an int, four strings, five ints, a float,
        // an int and a string. They must match the file's column layout.
        for (Csv csv = new Csv(CONFIG_PATH); csv.CanRead(); csv.NextLine())
        {
            list.Add(
                new CraftData(
                    csv.ReadInt(),
                    csv.ReadString(),
                    csv.ReadString(),
                    csv.ReadString(),
                    csv.ReadString(),
                    csv.ReadInt(),
                    csv.ReadInt(),
                    csv.ReadInt(),
                    csv.ReadInt(),
                    csv.ReadInt(),
                    csv.ReadFloat(),
                    csv.ReadInt(),
                    csv.ReadString()));
        }
        if (list.Count > 0)
        {
            if (list.Count > 1)
            {
                // GetData moves left when the middle ID is larger, so the comparer must sort
                // ascending by ID.
                list.Sort(new CraftDataComparer());
            }
            this.mCraftData = list.ToArray();
        }
    }

    public virtual void Main() {}
}
