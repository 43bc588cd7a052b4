/*
 * Start-of-race countdown that shows 3, 2 and 1, then a begin image, and is removed after 4
 * seconds. DoUpdate works out the shown number from the elapsed time. It plays a ding whenever the
 * number changes and a different sound at begin, deleting the previous sound first. ProcessNumber
 * draws each number in three phases: fade in and widen for 0.2 seconds, hold for 0.2 seconds, then
 * grow and fade out for 0.15 seconds. After 0.55 seconds into each number, nothing is drawn until
 * the next number.
 */
using UnityEngine;
using System;

[System.SerializableAttribute]
public class SEStartCountDown : ScreenEffect 
{

	readonly string ONE_TEXTURE_PATH = "Effect/Screen/CountDown/1";
	readonly string TWO_TEXTURE_PATH = "Effect/Screen/CountDown/2";
	readonly string THREE_TEXTURE_PATH = "Effect/Screen/CountDown/3";
	readonly string BEGIN_TEXTURE_PATH = "Effect/Screen/CountDown/begin";
	

	/// 倒计时1纹理
	UnityTexture mOneTexture;
	/// 倒计时2纹理
	UnityTexture mTwoTexture;
	/// 倒计时3纹理
	UnityTexture mThreeTexture;
	/// 开始纹理
	UnityTexture mBeginTexture;
	///当前显示的数字纹理（不想创建枚举类 暂用整形代替）
	int mCurNum;
	///时间计数器
	float mTickTime;
	///计数音效
	Sound mSound;
	
	public SEStartCountDown()
	{
		mOneTexture = mRenderer.CreateTexture(ONE_TEXTURE_PATH,EUnityTexShader.AlphaBlend_VertexAlpha);
		mTwoTexture = mRenderer.CreateTexture(TWO_TEXTURE_PATH,EUnityTexShader.AlphaBlend_VertexAlpha);
		mThreeTexture = mRenderer.CreateTexture(THREE_TEXTURE_PATH,EUnityTexShader.AlphaBlend_VertexAlpha);
		mBeginTexture = mRenderer.CreateTexture(BEGIN_TEXTURE_PATH,EUnityTexShader.AlphaBlend_VertexAlpha);
		// Starting at -1 makes the first update count as a change, so the first sound plays.
		mCurNum = -1;
		mTickTime = 0;
		mSound = null;
		SetLifeType(EScreenEffectLife.LimitTime);
		SetAutoDelete(true);
		SetLifeTime(4);
	}
	
	/** @brief 激活屏幕特效 被调用之后，屏幕渲染器应添加屏幕特效的渲染队列属性
	 */ 
	protected override void Activate ()
	{
		
	}
	
	/** @brief 反激活屏幕特效 被调用之后，屏幕渲染器应移除所有渲染队列属性
	 */ 
	protected override void Deactivate ()
	{
		// Any countdown sound still playing is deleted when the effect goes away.
		if(mSound != null)
		{
			mSound.Delete();
		}
	}
	
	/** @brief 更新屏幕特效
	 * @param deltaTime 刷新时间
	 */ 
	public override void DoUpdate (float deltaTime) 
	{
		mTickTime += deltaTime;
		float process = 0;
		int oldNum = mCurNum;
		if( mTickTime >= 3)
		{
			mCurNum = 0;
			// At 3 seconds and after, begin is shown. Its progress counts from 3 seconds.
			process = mTickTime - 3;
			if( oldNum != mCurNum )
			{
				if(mSound != null) mSound.Delete();
				mSound = G.SoundMgr.PlaySound(ESndGameSound.BeginCountDown_Over);
			}
		}
		else
		{
			// For elapsed times 0, 0.5, 1.0 and 2.3, the number is 3, 3, 2 and 1. The progress is
			// then time minus (3 - number): at 1.3 seconds, number 2 gives 0.3.
			mCurNum = Mathf.CeilToInt(3 - mTickTime);
			process = mTickTime - (3-mCurNum);
			if( oldNum != mCurNum )
			{
				if(mSound != null) mSound.Delete();
				mSound = G.SoundMgr.PlaySound(ESndGameSound.BeginCountDown_Ding);
			}
		}
		UnityTexture tex = null;
		switch(mCurNum)
		{
		case 0:
			tex = mBeginTexture;
			break;
		case 1:
			tex = mOneTexture;
			break;
		case 2:
			tex = mTwoTexture;
			break;
		case 3:
			tex = mThreeTexture;
			break;
		default:
			break;
		}
		ProcessNumber(process,tex);
	}
	
	void ProcessNumber(float process,UnityTexture tex)
	{
		float S1 = 0.2f;
		float S2 = 0.2f;
		float S3 = 0.15f;
		
		
		float FORU1 = 20;
		float FORU2 = 500;
		
		float FORV1 = 70;
		float FORV2 = 70;

		mRenderer.ClearRenderList();
		float alpha = 0;
		float extrU = 0;
		float extrV = 0;
		
		// The quad is drawn at twice the texture's pixel size.
		int tex_W = (int)(tex.GetWidth()<<1);
		int tex_H = (int)(tex.GetHeight()<<1);
		if( process <= S1)
		{
			// Alpha rises over the first 0.2 seconds, and the width grows from 20 short to full.
			// At progress 0.1, alpha is 0.5 and the width is tex_W minus 10.
			alpha = Mathf.Lerp(0,1,process==0?0:process/S1);
			
			extrU = tex_W - (1-alpha)*FORU1;
			extrV = tex_H;
			// The quad is centred on an 800-wide screen. Its top is at 70 when the height is full
			// and moves up by half of any extra height.
			mRenderer.AddQuad(
				new Rect((800.0f-extrU)/2,(tex_H-extrV)/2+FORV2,extrU,extrV),
				new Rect(0.0f,0.0f,1.0f,1.0f),
				tex,
				true,
				alpha);
		}
		else if( process <= S1 + S2 )
		{
			extrU = tex_W;
			extrV = tex_H;
			mRenderer.AddQuad(
				new Rect((800.0f-extrU)/2,(tex_H-extrV)/2+FORV2,extrU,extrV),
				new Rect(0.0f,0.0f,1.0f,1.0f),
				tex,
				true);
		}
		else if( process <= S1 + S2 + S3)
		{
			alpha = Mathf.Lerp(0,1,(process-S1-S2)/S3);
			
			// In the last phase the quad grows by up to 500 wide and 70 high, while its alpha
			// falls as 1 minus alpha.
			extrU = alpha*FORU2 + tex_W;
			extrV = alpha*FORV1 + tex_H;
			mRenderer.AddQuad(
				new Rect((800.0f-extrU)/2,(tex_H-extrV)/2+FORV2,extrU,extrV),
				new Rect(0.0f,0.0f,1.0f,1.0f),
				tex,
				true,
				1-alpha);
		}
	}
	
	public override void Main()
	{
	}
	
}
