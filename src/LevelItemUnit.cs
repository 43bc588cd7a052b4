/*
 * Groups one level's coin and acceleration settings; both start as new empty objects.
 */
using System;

[Serializable]
public class LevelItemUnit
{
    public GoldUnit gold;

    public AccUnit acc;

    public LevelItemUnit()
    {
        gold = new GoldUnit();
        acc = new AccUnit();
    }
}
