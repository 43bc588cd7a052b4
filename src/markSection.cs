/*
 * Plain data record with a position, normal, tangent, two side points, an intensity and two
 * counters; the constructor zeroes every vector.
 */
using UnityEngine;
using System;

[Serializable]
public class markSection
{
    public Vector3 pos;
    public Vector3 normal;
    public Vector4 tangent;
	
    public Vector3 posl;
    public Vector3 posr;
	
    public float intensity;
    public int lastIndex;
    public int partNum;
	
    public markSection() { pos = Vector3.zero; normal = Vector3.zero; tangent = Vector4.zero; posl = Vector3.zero; posr = Vector3.zero; }
}
