/*
 * Serializable holder for one acceleration distance that RandomItemManager fills from
 * accelerate.csv.
 */
using System;

[Serializable]
public class AccUnit
{
    public float distance;
}
