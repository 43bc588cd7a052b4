/*
 * Three-float vector serialized as x, y, z in that order, 12 bytes, with conversion to and from
 * Unity's Vector3.
 */
using UnityEngine;

[System.Serializable]
public class RNDVector3f : RawNetData
{
    public float x;
    public float y;
    public float z;

    public RNDVector3f()
    {
    
    }
    
    public override int GetSize() {
		return 12;
	}
	public override int GetBytes(byte[] data, int start) {
		int s = start;
		start += Raw_GetBytes(data, start, x);
		start += Raw_GetBytes(data, start, y);
		start += Raw_GetBytes(data, start, z);
		return start - s;
	}
	public override int SetBytes(byte[] data, int start) {
		SetBytesParam ps = new SetBytesParam(start);
		// Reads must follow the write order x, y, z; ps carries the offset between calls and its
		// total is returned as the bytes consumed.
		x = Raw_SetBytes_Float(data, ps);
		y = Raw_SetBytes_Float(data, ps);
		z = Raw_SetBytes_Float(data, ps);
		return ps.GetTotalSize();
	}
	
    public virtual void Copy(Vector3 v) {
        x = v.x;
        y = v.y;
        z = v.z;
    }
    
    public virtual Vector3 ToVector3() {
        return new Vector3(x, y, z);
    }
}
