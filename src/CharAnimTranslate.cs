/*
 * Caches the ECharAnim member names so animation ids can be turned into clip names; Init must run
 * before GetName.
 */
using System;
using UnityEngine;

[Serializable]
public class CharAnimTranslate
{
	static bool mHasInit = false;
	static string[] mAnimName;

	public static void Init()
	{
		if( mHasInit ) return;

		var names = Enum.GetNames(typeof(ECharAnim));
		// If the name count differs from Total + 1, an error is logged and mAnimName stays unset.
		if( names.Length != ((int)ECharAnim.Total + 1) )
		{
			Debug.LogError("ECharAnim not the right set!");
			return;
		}

		mAnimName = names;
		mHasInit = true;
	}


	public static string GetName(ECharAnim id)
	{
		if( id < 0 || id >= ECharAnim.Total ) return mAnimName[(int)ECharAnim.none];
		return mAnimName[(int)id];
	}


	public virtual void Main()
	{

	}
};
