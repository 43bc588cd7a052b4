/*
 * Loads item rows (id, name, description) from a CSV table once at construction, sorts them by id,
 * and finds them with a binary search. ItemData also loads 64 and 32 pixel icon textures from
 * paths built from the item id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Csv = CGameEncode.Csv;

[Serializable]
public class ItemData
{
    public const string IconDefaultPath = "UiTexture/item";

    public int mItemId;

    public string mItemName;

    public string mDescript;


    public ItemData()
    {

    }

    public ItemData(ItemData other)
    {
        this.mItemId = other.mItemId;
        this.mItemName = other.mItemName;
        this.mDescript = other.mDescript;
    }

    public virtual Texture2D GetIcon64()
    {
        // For example, id 12 gives UiTexture/item/64/12.
        return ObjectLoader.LoadTexture2D(IconDefaultPath + "/64/" + mItemId);
    }

    public virtual Texture2D GetIcon32()
    {
        return ObjectLoader.LoadTexture2D(IconDefaultPath + "/32/" + mItemId);
    }
}

[Serializable]
public class ItemDataComparer : IComparer
{
    public virtual int Compare(object a, object b)
    {
        // Equal ids compare as 0. The ascending order is what the binary search in
        // GetData relies on.
        return (a as ItemData).mItemId.CompareTo((b as ItemData).mItemId);
    }
}

[Serializable]
public class ItemManager
{
    private ItemData[] mItemData;

    private readonly int MAX_PLAYER_ITEM;
    private List<int> mPlayerItemList;

    public ItemManager()
    {
        this.MAX_PLAYER_ITEM = 2;
        this.mPlayerItemList = new List<int>();
        this.LoadTable();
    }


    // Item
    private void LoadTable()
    {
        // One scratch object is reused for reading, and each row is copied into a new ItemData
        // before it is stored.
        ItemData itemData = new ItemData();
        List<ItemData> listData = new List<ItemData>();
        Csv csv = new Csv("config/item.csv");
        while (csv.CanRead())
        {
            itemData.mItemId = csv.ReadInt();
            itemData.mItemName = csv.ReadString();
            itemData.mDescript = csv.ReadString();
            listData.Add(new ItemData(itemData));
            csv.NextLine();
        }

        // With no rows, mItemData stays null and GetData returns null for every id.
        if (listData.Count > 0)
        {
            if (listData.Count > 1)
            {
                // Duplicate ids are kept, and GetData returns whichever of them the search reaches
                // first.
                listData.Sort(new ItemDataComparer().Compare);
            }
            mItemData = listData.ToArray();
        }
    }
    
    public virtual ItemData GetData(int id)
    {
        int length = mItemData != null ? mItemData.Length : 0;
        if (length > 0)
        {
            int left = 0;
            int midle = 0;
            int right = length - 1;
            while (left <= right)
            {
                // Midpoint as left plus half the span: left 4 and right 9 give 6.
                midle = left + ((right - left) >> 1);
                if (mItemData[midle].mItemId == id) return mItemData[midle];
                if (mItemData[midle].mItemId > id) right = midle - 1;
                else left = midle + 1;
            }
        }

        return null;
    }
}
