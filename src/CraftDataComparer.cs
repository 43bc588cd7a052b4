/*
 * Orders CraftData ascending by GetID; equal ids compare as 0.
 */
using System.Collections.Generic;
using System;

[Serializable]
public class CraftDataComparer : IComparer<CraftData>
{
    public CraftDataComparer()
    {
    }

    public virtual int Compare(CraftData a, CraftData b)
    {
        return (a.GetID() != b.GetID()) ? ((a.GetID() > b.GetID()) ? 1 : -1) : 0;
    }
}
