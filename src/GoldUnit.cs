/*
 * Serializable coin placement values that RandomItemManager reads in order from gold.csv.
 */
using System;

[Serializable]
public class GoldUnit
{
    public float distance;

    public float coin_Distance;

    public int coin_Count;
}
