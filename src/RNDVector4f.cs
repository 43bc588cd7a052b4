/*
 * Four-float value serialized as x, y, z, w, 16 bytes, used to carry a Unity Quaternion through
 * Copy and ToQuaternion.
 */
using UnityEngine;

[System.Serializable]
public class RNDVector4f : RawNetData
{
    public float x;
    public float y;
    public float z;
    public float w;
    
    public override int GetSize() {
		return 16;
	}
	public override int GetBytes(byte[] data, int start) {
		int s = start;
		start += Raw_GetBytes(data, start, x);
		start += Raw_GetBytes(data, start, y);
		start += Raw_GetBytes(data, start, z);
		start += Raw_GetBytes(data, start, w);
		return start - s;
	}
	public override int SetBytes(byte[] data, int start) {
		SetBytesParam ps = new SetBytesParam(start);
		// Fields are read back in GetBytes' order; GetTotalSize from ps is returned as the bytes
		// consumed, which the caller adds to its offset.
		x = Raw_SetBytes_Float(data, ps);
		y = Raw_SetBytes_Float(data, ps);
		z = Raw_SetBytes_Float(data, ps);
		w = Raw_SetBytes_Float(data, ps);
		return ps.GetTotalSize();
	}
	
    public virtual void Copy(Quaternion v) {
        x = v.x;
        y = v.y;
        z = v.z;
        w = v.w;
    }
    
    public virtual Quaternion ToQuaternion() {
        return new Quaternion(x, y, z, w);
    }
}
