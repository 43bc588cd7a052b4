/*
 * Blinking icon centred on the screen that never expires. Its visibility flips every 0.2 seconds,
 * and a sound plays each time it appears. ResetPassTime restarts the cycle hidden.
 */
using UnityEngine;
using System;

[System.SerializableAttribute]
public class SEReverseIcon : ScreenEffect
{

	readonly string TEXTURE_PATH = "Effect/Screen/ReverseIcon";
	readonly float SHOW_INV = 0.2f;
	readonly int SHOW_WIDTH = 256;
	readonly int SHOW_HEIGHT = 256;
	

	/// 重力指示器纹理
	UnityTexture mIconTexture;
	/// 显示状态
	bool mShowState;
	///时间计数器
	float mTickTime;
	
	public SEReverseIcon()
	{
		mIconTexture = mRenderer.CreateTexture(TEXTURE_PATH,EUnityTexShader.AlphaBlend_VertexAlpha);
		mShowState = false;
		mTickTime = 0;
		SetLifeType(EScreenEffectLife.Alway);
		SetAutoDelete(false);
	}

	/** @brief 反激活屏幕特效 被调用之后，屏幕渲染器应移除所有渲染队列属性
	 */ 
	protected override void Deactivate ()
	{
		mRenderer.ClearRenderList();
	}
	
	/** @brief 更新屏幕特效
	 * @param deltaTime 刷新时间
	 */ 
	public override void DoUpdate (float deltaTime) 
	{
		mTickTime+=deltaTime;
		// The interval is subtracted to keep the remainder. Only one toggle happens per call, even
		// when deltaTime spans several intervals.
		if( mTickTime >= SHOW_INV )
		{
			mTickTime-=SHOW_INV;
			mShowState = !mShowState;
		}
		else
			return;
			
		// The list is rebuilt only on a toggle, so the icon stays up or stays cleared between
		// toggles.
		mRenderer.ClearRenderList();
		if( mShowState )
		{
			// The icon is centred with a halving shift. For a default width of 800, x =
			// (800-256)>>1 = 272.
			mRenderer.AddQuad(
				new Rect(
				(GameParam.GetDefaultWidth() - SHOW_WIDTH)>>1,
				(GameParam.GetDefaultHeight() - SHOW_HEIGHT)>>1,
				SHOW_WIDTH,
				SHOW_HEIGHT),
				new Rect(0.0f,0.0f,1.0f,1.0f),
				mIconTexture,
				true);
			G.SoundMgr.PlaySound(ESndGameSound.ResetTag);
		}
		
	}
	
	/*
	 * @brief 重置经过时间
	 */ 
	public override void ResetPassTime ()
	{
		base.ResetPassTime ();
		mShowState = false;
		// Setting the state to hidden means the first toggle after a reset shows the icon 0.2
		// seconds later.
		mTickTime = 0;
	}
	
	public override void Main()
	{
	}
	
}
