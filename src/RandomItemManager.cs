/*
 * Loads and caches scene item settings for each level from CSV files: LoadItemData returns the
 * cached LevelItemUnit for a level id or builds one by reading that level's gold and accelerate
 * files. A level is cached only when at least one of the two files can be read; otherwise null is
 * returned and nothing is stored, so the files are tried again on the next call. Access goes
 * through a single instance created on first use.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

[Serializable]
public class RandomItemManager
{
    private static RandomItemManager mInstance;

    private readonly string CONFIG_PATH = "config/SceneItem/Level/";

    private readonly string GOLD_COIN = "gold.csv";

    private readonly string ACCELERATE = "accelerate.csv";

    /// <summary>
    /// Cache keyed by level id; an entry may have a null gold or acc field when only one of its
    /// files was readable.
    /// </summary>
    private Dictionary<int, LevelItemUnit> mDictLevelSceneItem = new Dictionary<int, LevelItemUnit>();

    /// <summary>
    /// Creates the instance on the first call and returns that same one afterwards.
    /// </summary>
    public static RandomItemManager Instance()
    {
        if (mInstance == null)
        {
            mInstance = new RandomItemManager();
        }
        return mInstance;
    }

    /// <summary>
    /// A cached entry is returned without reading the files again.
    /// </summary>
    public virtual LevelItemUnit LoadItemData(int levelId)
    {
        if (mDictLevelSceneItem.ContainsKey(levelId))
        {
            return mDictLevelSceneItem[levelId];
        }
        if (!LoadConfig(levelId))
        {
            return null;
        }
        return mDictLevelSceneItem[levelId];
    }

    private bool LoadConfig(int levelId)
    {
        // Boo's runtime addition concatenates the parts as CONFIG_PATH + levelId + "/" + file
        // name; level 3 gives config/SceneItem/Level/3/gold.csv.
        string path = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(CONFIG_PATH, (object)levelId), "/"), GOLD_COIN);
        GoldUnit goldUnit = LoadGoldConfig(path);
        path = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(CONFIG_PATH, (object)levelId), "/"), ACCELERATE);
        AccUnit accUnit = LoadAccConfig(path);
        int num;
        // Either unit is enough to store an entry; the one that could not be read stays null and
        // replaces the empty object that LevelItemUnit's constructor created.
        if (accUnit != null || goldUnit != null)
        {
            LevelItemUnit levelItemUnit = new LevelItemUnit();
            levelItemUnit.acc = accUnit;
            levelItemUnit.gold = goldUnit;
            // LoadItemData only reaches this method for an uncached id, but the overwrite branch
            // keeps a repeated id from making Add throw.
            if (mDictLevelSceneItem.ContainsKey(levelId))
            {
                mDictLevelSceneItem[levelId] = levelItemUnit;
            }
            else
            {
                mDictLevelSceneItem.Add(levelId, levelItemUnit);
            }
            num = 1;
        }
        else
        {
            num = 0;
        }
        return num != 0;
    }

    /// <summary>
    /// Reads three values in file order: distance, coin distance, then coin count. The CSV is
    /// closed whether or not it was readable, and null is returned when it was not.
    /// </summary>
    private GoldUnit LoadGoldConfig(string path)
    {
        GoldUnit goldUnit = null;
        Csv csv = new Csv(path);
        if (csv.CanRead())
        {
            goldUnit = new GoldUnit();
            goldUnit.distance = csv.ReadFloat();
            goldUnit.coin_Distance = csv.ReadFloat();
            goldUnit.coin_Count = csv.ReadInt();
        }
        csv.Close();
        csv = null;
        return goldUnit;
    }

    /// <summary>
    /// Same pattern as the gold file, but it reads a single float and also logs it.
    /// </summary>
    private AccUnit LoadAccConfig(string path)
    {
        AccUnit accUnit = null;
        Csv csv = new Csv(path);
        if (csv.CanRead())
        {
            accUnit = new AccUnit();
            accUnit.distance = csv.ReadFloat();
            UnityEngine.Debug.Log(accUnit.distance);
        }
        csv.Close();
        csv = null;
        return accUnit;
    }

    public virtual void Main()
    {
    }
}
