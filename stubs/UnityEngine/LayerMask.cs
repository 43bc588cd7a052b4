// Stands in for the Unity engine: LayerMask; unknown layer names get fixed numbers from 8 up, in order of first use.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct LayerMask
	{
		static readonly Dictionary<string, int> sLayers = new Dictionary<string, int> { { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 } };
		int mMask;
		public int value { get { return mMask; } set { mMask = value; } }
		public static implicit operator int(LayerMask m) { return m.mMask; }
		public static implicit operator LayerMask(int i) { return new LayerMask { mMask = i }; }
		public static int NameToLayer(string layerName)
		{
			if (!sLayers.TryGetValue(layerName, out int l)) sLayers[layerName] = l = 8 + sLayers.Count - 4;
			return l;
		}
	}
}
