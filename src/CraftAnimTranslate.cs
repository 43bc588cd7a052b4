/*
 * Caches ECraftAnim's member names once in Init, which refuses when the name count isn't
 * ECraftAnim.Max + 1; GetName then indexes by enum value, so Init must have succeeded first.
 */
using System;
using UnityEngine;





[Serializable()]
public class CraftAnimTranslate
{
	private static bool mHasInit = false;
	private static string[] mAnimName = null;
	
	static public void Init()
	{
		if(mHasInit)
			return;
		
		string[] names = System.Enum.GetNames( typeof( ECraftAnim ) );
		if(((int)ECraftAnim.Max + 1) != names.Length)
		{
			Debug.LogError("ECraftAnim not the right set!");
			return;
		}
		
		mAnimName = names;
		mHasInit = true;
	}
	
	static public string GetName(ECraftAnim id)
	{
		// Out-of-range values, Max included, fall back to the None name.
		if(id < ECraftAnim.None || id >= ECraftAnim.Max)
			return mAnimName[(int)ECraftAnim.None];
		return mAnimName[(int)id];
	}

        public virtual void Main()
        {
        }
}
