/*
 * Extends the number prefab with a split texture, the spacing on each side of it and a vertical
 * offset, all exposed through getters.
 */
using UnityEngine;

[System.Serializable]
public class UiTimePrefab : UiNumberPrefab {
	public Texture2D _SplitTexture;
	public int _SplitLeftSpace;
	public int _SplitRightSpace;
	public int _SplitOffsetY;
	public UiTimePrefab()
		: base() {
	}

	public virtual Texture2D GetSplitTexture()
	{
		return _SplitTexture;
	}

	/// <summary>
	/// The split width and height read _SplitTexture, so it must be assigned before either getter
	/// is called.
	/// </summary>
	public virtual int GetSplitWidth()
	{
		return _SplitTexture.width;
	}

	public virtual int GetSplitHeight()
	{
		return _SplitTexture.height;
	}

	public virtual int GetSplitLeftSpace()
	{
		return _SplitLeftSpace;
	}

	public virtual int GetSplitRightSpace()
	{
		return _SplitRightSpace;
	}

	public virtual int GetSplitOffsetY()
	{
		return _SplitOffsetY;
	}

	public override void Main() {	
	}

}
