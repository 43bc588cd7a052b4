/*
 * A horizontally scrolling strip of map boxes built from data, with left and right arrow boxes.
 * SetupList clones mTemplate once per data item and lays the visible boxes out in a row. Selecting
 * a box through GetIndexByButton or SelectIndexButton sets a scroll target, marks the selection
 * and shows only the arrows that still lead somewhere. Tick then eases the scroll position toward
 * the target and notifies the observer.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class UiMapScrollView : UiControl
{
	public UiMapBox	mTemplate;
	public UiAnimBox	mLeftBox;
	public UiAnimBox	mRightBox;
	public int mItemInterval;
	public float	mMoveTime = 0.5f;
	
	float  mTimePass;
	bool 	mMove;
	
	List<UiMapBox> mMapBoxList = new List<UiMapBox>();
	List<UiMapBoxData> mMapDataList = new List<UiMapBoxData>();
	
	Vector2 mScrollPosition;
	Vector2 mTargetPos = Vector2.zero;
	
	Rect mRectContainRect;
	
	int  mCurSelectIndex=0;
	
	IMapScroll mOb;

	public virtual void SetOB(IMapScroll ob)
	{
		mOb = ob;
	}

	public override void Init ()
	{
	}

	public override void CreateChild()
	{
		AddChild(mLeftBox);
		AddChild(mRightBox);
	}
	
	public override void Tick (float deltaTime)
	{
		if ( !IsVisible() )
			return;	
		
		for(int i = 0; i < mMapBoxList.Count; ++i)
        {
            if (mMapBoxList[i] != null && mMapBoxList[i].IsVisible())
                mMapBoxList[i].DoUpdate(deltaTime);
        }
			
		if (mMove)
		{
			mTimePass += (float)deltaTime;
			
			// Lerping from the current position with a growing t makes the motion ease out, and it
			// lands on the target once mTimePass reaches mMoveTime.
			mScrollPosition = Vector2.Lerp(mScrollPosition, mTargetPos, (float)mTimePass / mMoveTime);
			
			// ScrollEnd is called on every tick from 60% of mMoveTime until the move ends; with
			// mMoveTime 0.5, that is each tick from 0.3 s to 0.5 s.
			if (mTimePass >= mMoveTime * 0.6f)
			{
				if(mOb != null)
					mOb.ScrollEnd();
				if (mTimePass >= mMoveTime)
				{	
					mTimePass = 0;
					mMove = false;
				}
			}
		}	
	}
	
	public virtual UiMapBox GetControlByIndex(int index)
	{
		return index < 0 || index > (mMapBoxList.Count - 1) ? null : mMapBoxList[index];
	}
	
	public virtual void ResetEnable(bool enable)
	{
		for(int i = 0; i < mMapBoxList.Count; ++i)
			if(mMapBoxList[i] != null)
				mMapBoxList[i].Enable(enable);
	}
	
	public virtual void SelectIndexButton(int index)
	{
		if (index < 0 || index > (mMapBoxList.Count - 1))
			return;
		
		// Called for its side effects (scroll target, selection marks, arrows); the returned index
		// is not needed here.
		GetIndexByButton(mMapBoxList[index]);
		
		ResetEnable(true);
		// All boxes are enabled first, then only the selected one is disabled.
		mMapBoxList[index].Enable(false);
	}
	
	public virtual int GetIndexByButton(UiButton button)
	{
		// Returns -1 when the button is not in the list; in that case every box is still
		// unselected and the arrows stay as they were.
		int ret = - 1;
		
		// For the matching box, the target x becomes its x minus half its width minus
		// mItemInterval; for example, x 170, width 100 and interval 10 give 110. Only x is set.
		for(int i = 0; i < mMapBoxList.Count; ++i)
			if(mMapBoxList[i] == button)
			{
				//设置地图滚动位置
				mTargetPos.x = mMapBoxList[i].GetX() - mMapBoxList[i].GetWidth()/2 - mItemInterval;
				mTimePass = 0;
				mMove = true;
				mMapBoxList[i].ChangeSelect(true);
				ret = i;
			}
			else
				mMapBoxList[i].ChangeSelect(false);
		
		if(ret != -1)
		{
		// The first box shows only the right arrow, the last shows only the left arrow, and any
		// other box shows both. A one-box list takes the first branch. Reset zeroes an arrow's
		// timer and sets its alpha to 1.
		if(ret == 0)
		{
			mRightBox.Show();
			mLeftBox.Hide();	
			mLeftBox.Reset();
		}
		else
		if(ret == mMapBoxList.Count - 1)
		{
			mLeftBox.Show();
			mRightBox.Hide();
			mRightBox.Reset();
		}
		else
		{
			mRightBox.Show();
			mLeftBox.Show();
			mLeftBox.Reset();
			mRightBox.Reset();
		}
		
		}
		
		return ret;
	}

	public virtual UiMapBoxData GetData(int index)
	{
		return index < 0 || index > (mMapDataList.Count - 1) ? null : mMapDataList[index];
	}

	public virtual void SetupList(UiMapBoxData[] mapDataList)
	{
		// Both lists are cleared before the null check, so passing null empties the view.
		mMapDataList.Clear();
		mMapBoxList.Clear();
		
		if(mapDataList == null)
			return;
		
		mMapDataList.AddRange(mapDataList);
		
		CreateMapBoxList();
	}
	
	protected override void Draw( UiRenderState renderState )
	{
		Vector2 cur = GUI.BeginScrollView(GetRect(), mScrollPosition, mRectContainRect);
		//形成视口效果
		if (cur != mScrollPosition)
			mScrollPosition = cur;
		// Each box receives the scroll offset, then boxes lying entirely outside the visible span
		// are skipped. Example: a box at x 500, width 100, with scroll x 0 and view width 300, is
		// not rendered.
		for(int i = 0; i < mMapBoxList.Count; ++i)
		{
			mMapBoxList[i].SetScrollOffset(mScrollPosition);
			if(mMapBoxList[i].GetX() + mMapBoxList[i].GetWidth() < mScrollPosition.x|| mScrollPosition.x + GetWidth() < mMapBoxList[i].GetX())
				continue;
				
			mMapBoxList[i].Render( renderState );
		}
		GUI.EndScrollView();
		// Runs after EndScrollView, so whatever the base draws sits outside the scroll view's
		// clipping and offset.
		base.Draw( renderState );
	}
	
	void CreateMapBoxList()
	{
		if(mMapDataList.Count == 0)
			return;
		
		mScrollPosition.Set(0,0);
		for(int i = 0; i < mMapDataList.Count; ++i)
		{
			// Each box is a copy of mTemplate, parented to this view and started with the parent
			// page.
			UiMapBox uiMapBox = new UiMapBox(mTemplate);
			uiMapBox.SetParent(this);
			uiMapBox.Setup(mMapDataList[i]);
			uiMapBox.Startup(GetParentPage());
			mMapBoxList.Add(uiMapBox);
		}
		mLeftBox.Hide();
		mRightBox.Hide();
		ReCalculateContainsRect();
	}
	
	void ReCalculateContainsRect()
	{
		mRectContainRect = new Rect(0,0,0, GetHeight());
		for(int i=0; i<mMapBoxList.Count; ++i)
			if(mMapBoxList[i] != null && mMapBoxList[i].IsVisible()) //注意判断按钮是否可见
			{
				// Only visible boxes get a slot. Example: template width 100, interval 10 and
				// three visible 100-wide boxes give x 60, 170 and 280, and a content width of 330
				// plus a trailing 110, so 440.
				mMapBoxList[i].SetX((int)(mTemplate.GetWidth()/2 + mItemInterval + mRectContainRect.width));
				mRectContainRect.width += mMapBoxList[i].GetWidth() + mItemInterval;
			}

		mRectContainRect.width += mTemplate.GetWidth()+mItemInterval;
	}

	// 恢复资产
	public override void OnProcessResume()
	{
		for(int i = 0; i < mMapBoxList.Count; ++i)
        {
			 mMapBoxList[i].OnProcessResume();
        }
	}
	
	public override void Main() 
	{
	}
}
