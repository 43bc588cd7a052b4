/*
 * Holds colors by material name; CEECloneEffect's Deactivate writes them back as emission.
 */
using System;
using System.Collections.Generic;
using UnityEngine;





[Serializable()]
public class ColorData : MonoBehaviour
{
    public Dictionary<string, Color> colors;

    public virtual void Main()
    {
    }
}
