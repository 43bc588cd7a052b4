/*
 * A rank row for the local player, with background, head viewport, name label and icon as
 * children. It also keeps a player id and a rank flag that callers set and read back.
 * OnPageDestroy destroys the head viewport, and SetPlayerHead does nothing.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;
[Serializable]
public class UiMyselfPlayerRank : UiControl
{
	private readonly int PROP_MAX;

	public UiBox _Background;

	public UiViewportBox _PlayerHead;

	public UiLabel _PlayerName;

	public UiBox _IconImage;

	private int _PlayerId;

	private bool _HasRankFlag;

	public UiMyselfPlayerRank()
	{
		PROP_MAX = 2;
	}

	public override void CreateChild()
	{
		AddChild(_Background);
		AddChild(_PlayerHead);
		AddChild(_PlayerName);
		AddChild(_IconImage);
	}

	public virtual void OnPageDestroy()
	{
		_PlayerHead.Destroy();
	}

	public virtual void SetPlayerName(string name)
	{
		_PlayerName.SetText(name);
	}

	public virtual int GetPlayerId()
	{
		return _PlayerId;
	}

	public virtual void SetPlayerId(int id)
	{
		_PlayerId = id;
	}

	public virtual void SetPlayerHead(int id)
	{
	}

	public virtual bool HasRankFlag()
	{
		return _HasRankFlag;
	}

	public virtual void SetRankFlag(bool flag)
	{
		_HasRankFlag = flag;
	}

	public override void Main()
	{
	}
}
