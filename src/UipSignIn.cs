/*
 * Daily sign-in page. OnShow rebuilds a row of day slots, each with a signed box and a not-signed
 * box, from the current sign-in streak, and moves a highlight box to the current day. The sign-in
 * button records today and grants a reward if today is not yet signed. Both buttons then return to
 * the default background page.
 */
using UnityEngine;

[System.Serializable]
public class UipSignIn : UiPage
{
	public UiBox mBlackBg;
	public UiBox mBg;

	public UiBox mHeightLineBox;
	public int mHeightLineInterval;
	/// <summary>
	/// Original X of the highlight box, read on first positioning so later moves are not added on
	/// top of earlier ones.
	/// </summary>
	private int? mHeightLineBaseX;

	public UiBox[] mSigined;
	public UiBox[] mNeedSigin;

	public UiBoxButton mSignIn;
	public UiBoxButton mSkip;
	
	public override void CreateChild()
	{
		AddControl(mBlackBg);
		AddControl(mBg);
		AddControl(mHeightLineBox);
		AddControl(mSigined);
		AddControl(mNeedSigin);
		AddControl(mSignIn);
		AddControl(mSkip);
	}
	
	public override void OnShow()
	{
		mBlackBg.SetTexture(G.UiMgr.GetBlackTexture());
		
		SetupPage();
	}
	
	public override void OnButtonClick(UiButton button, int type)
	{
		UipDefaultBackGround uipdefaultbg = (UipDefaultBackGround) G.UiMgr.GetUiPage(typeof(UipDefaultBackGround));
		if(button == mSignIn)
		{
			DoSignIn();
			if(uipdefaultbg)
			{
				uipdefaultbg.Show();
				Hide();	
			}					
		}
		else if(button == mSkip)
		{
			if(uipdefaultbg)
			{
				uipdefaultbg.Show();
				Hide();	
			}		
		}

	}

	private void DoSignIn()
	{
		if(!SignInManager.Instance().IsTodaySignin())
		{
			SignInManager.Instance().SetSiginDay();
			
			int series = SignInManager.Instance().GetSeries();
			// The reward tier is capped at 5: a streak of 7 is rewarded as 5.
			series = ((series >= 5)?5:series);
			SignInManager.Instance().Reward(series);
		}
	}
	
	private void SetupPage()
	{
		int i = 0;
		for(i = 0; i < mSigined.Length; i++)
		{
			mSigined[i].Hide();
		}
		for(i = 0; i < mNeedSigin.Length; i++)
		{
			mNeedSigin[i].Show();
		}
		
		// With no streak, every slot stays unsigned and the highlight sits on slot 0.
		if(SignInManager.Instance().IsSeries())
		{
			int series = SignInManager.Instance().GetSeries();
			
			int maxLoop = series;
			if(maxLoop > mSigined.Length -1)
				maxLoop = mSigined.Length -1;

			// Example with 6 slots: with a streak of 3 and today not signed, maxLoop is 3, so
			// slots 0 to 2 show signed and slot 3 is highlighted as open. If today is signed,
			// maxLoop is 2, so slots 0 to 1 show signed and slot 2 is highlighted and shown
			// signed. Any streak above 5 gives 5.
			if(SignInManager.Instance().IsTodaySignin() && series > mSigined.Length -1)
				maxLoop = mSigined.Length -1;
			else if(SignInManager.Instance().IsTodaySignin())
				maxLoop = series - 1;
			
			for(i = 0; i < maxLoop; i ++)
			{
				if(i > mNeedSigin.Length - 1)
					break;
				mNeedSigin[i].Hide();
			}
			
			for(i = 0; i < maxLoop; i ++)
			{
				if(i > mSigined.Length - 1)
					break;
				mSigined[i].Show();
			}

			CalculateHightLinePos(maxLoop);

			// The highlighted slot shows as done only if today is already signed.
			if(!SignInManager.Instance().IsTodaySignin())
			{
				mSigined[maxLoop].Hide();
				mNeedSigin[maxLoop].Show();
			}
			else
			{
				mSigined[maxLoop].Show();
				mNeedSigin[maxLoop].Hide();
			}


		}
		else
		{
			CalculateHightLinePos(0);
		}
	}		

	/// <summary>
	/// Adds index * (width + interval) to the box's original X. Width 100, interval 10 and index 2
	/// move it 220.
	/// </summary>
	private void CalculateHightLinePos(int index)
	{
		if(!mHeightLineBaseX.HasValue)
			mHeightLineBaseX = mHeightLineBox.GetX();
		int newXPos = mHeightLineBaseX.Value;

		newXPos += index * (mHeightLineBox.GetWidth() + mHeightLineInterval);
		mHeightLineBox.SetX(newXPos);
	}

	public override void Main(){}	
}
