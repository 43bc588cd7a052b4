/*
 * Draws the minimap background texture once at its own size, anchored to the top-right of the
 * screen. The effect never expires.
 */
using UnityEngine;
using System;

[System.SerializableAttribute]
public class SESmallMapBg : ScreenEffect
{
	readonly string TEXTURE_PATH = "UiTexture/InGame/SmallMapBg";
	
	/// 小地图背景纹理
	UnityTexture mBgTexture;
	/// 小地图屏幕坐标
	private int mPosX;
	private int mPosY;

	public SESmallMapBg()
	{
		mBgTexture = GetRenderer().CreateTexture(TEXTURE_PATH,EUnityTexShader.AlphaBlend);
		mPosX		= 1;
		mPosY		= 71;
		SetLifeType(EScreenEffectLife.Alway);
		SetAutoDelete(false);
	}

	/** @brief 更新屏幕特效
 * @param deltaTime 刷新时间
 */ 
	public override void DoUpdate(float deltaTime) 
	{
		// The quad is added only while the render list is empty, so it is built once and kept on
		// later frames.
		if( GetRenderer().GetQuadCount() <= 0 )
		{
			UnityQuad quad = GetRenderer().AddQuad(
				new Rect(mPosX,mPosY,mBgTexture.GetWidth(),mBgTexture.GetHeight()),
				mBgTexture,
				true);
			// The alignment anchors the quad to the right and top edges.
			quad.SetResolutionAlign(UnityQuadAlign_Horizontal.Right,UnityQuadAlign_Vertical.Top);
		}
	}
	
	public override void Main()
	{
	}
}
