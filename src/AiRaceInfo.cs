/*
 * A RaceInfo subclass whose constructor and Main add nothing.
 */
using System;

[Serializable]
public class AiRaceInfo : RaceInfo
{
    public AiRaceInfo()
    {
    }

    public override void Main()
    {
    }
}
