/*
 * An info bar for the local player that shows level, money and coin as icon and number pairs. The
 * setters pass each value to its number control.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;
[Serializable]
public class UiSelfInfoBar : UiControl
{
	public UiBox mMyInfoBackground;

	public UiBox mTexLevel;

	public UiBox mTexMoney;

	public UiBox mTexCoin;

	public UiNumber mNumLevel;

	public UiNumber mNumMoney;

	public UiNumber mNumCoin;

	public UiSelfInfoBar()
	{
	}

	public override void CreateChild()
	{
		AddChild(mMyInfoBackground);
		AddChild(mTexLevel);
		AddChild(mTexMoney);
		AddChild(mTexCoin);
		AddChild(mNumLevel);
		AddChild(mNumMoney);
		AddChild(mNumCoin);
	}

	public virtual void SetLevel(int level)
	{
		mNumLevel.SetCurValue(level);
	}

	public virtual void SetMoney(int money)
	{
		mNumMoney.SetCurValue(money);
	}

	public virtual void SetCoin(int coin)
	{
		mNumCoin.SetCurValue(coin);
	}

	public override void OnChangeResolution()
	{
		Rect rect = GetRect();
		// The bar is laid out in thirds: the money icon at one third of the width, the coin icon
		// at two thirds, and each number right after its icon. For a width of 900 and 40-pixel
		// icons, money sits at 300 with its number at 340, and coin at 600 with its number at 640.
		// The level pair keeps its position.
		mTexMoney.SetX(checked((int)(rect.width / 3f)));
		mNumMoney.SetX(checked((int)(rect.width / 3f + (float)mTexMoney.GetWidth())));
		mTexCoin.SetX(checked((int)(rect.width / 3f * 2f)));
		mNumCoin.SetX(checked((int)(rect.width / 3f * 2f + (float)mTexCoin.GetWidth())));
	}

	public override void Main()
	{
	}
}
