/*
 * Lays buttons out in a grid inside a vertical scroll view that can be dragged by touch and keeps
 * scrolling after a fling. Init positions the buttons and starts touch tracking on the control's
 * rect. Tick turns touch moves into scroll offset, hands flings to mScrollAnim and moves the
 * scroll alpha. Draw reads mouse presses to choose which way the alpha moves, and then renders the
 * buttons.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]

public class UiScrollButton : UiControl
{
	public List<UiButtonEx>	mButtonList;

	public UiOffset  mOffset;

	public float mAlphaSpeed;

	UiScrollAnim		mScrollAnim;
	UiScrollTouch	mScrollTouch;	
	
	Vector2	mScrollPosition;                          
	Rect	mRectContainRect ;               

	bool mIsHide;

	public int mXCount;

	float mScrollAlpha = 1.0f;

	public UiScrollButton()
	{
		mButtonList	= new List<UiButtonEx>();
		mScrollAnim	= new UiScrollAnim();
		mScrollTouch = new UiScrollTouch();
		mScrollPosition = Vector2.zero;
		mScrollAlpha = 1f;
	}

	public override void CreateChild()
	{
		for ( int i = 0; i < mButtonList.Count; i++ )
		{
			AddChild( mButtonList[ i ] );
		}
	}	

	public override void Init ()
	{
		CalcuPos();
		mScrollTouch.StartTouch(GetUiRect());
	}

	public virtual void ResetButton()
	{
		for(int i=0; i<mButtonList.Count; ++i)
		{
			mButtonList[i].Enable(true);
		}
	}

	public virtual UiButtonEx GetById( int id )
	{
		for(int i=0; i<mButtonList.Count; ++i)
		{
			if( mButtonList[i].GetUserData() == id)
			{
				return mButtonList[i];
			}
		}
		return null;
	}

	public override void Tick (float deltaTime)
	{
		if( mIsVisible && mIsEnable )
		{
			if(mScrollTouch.IsListen())
			{
				bool wasTouch = mScrollTouch.IsTouch();
				mScrollTouch.Tick(deltaTime);
				bool nowTouch = mScrollTouch.IsTouch();
				// A touch that begins during an animated scroll stops the animation.
				if(wasTouch==false)
				{
					if(nowTouch)
					{
						if(mScrollAnim!=null)
							mScrollAnim.StopScroll();
					}
				}
				if(mScrollTouch.IsMoveY())
					mScrollPosition.y += mScrollTouch.GetMoveY();
				// A fling starts an animated scroll from the current y by the reported distance
				// over the reported time. The run is then reset so the fling starts only once.
				if(mScrollTouch.GetLastRunInfoY().IsRun())
				{
					mScrollAnim.StartScroll(mScrollPosition.y,mScrollPosition.y+mScrollTouch.GetLastRunInfoY().GetRunDistance(),mScrollTouch.GetLastRunInfoY().GetRunTime());	
					mScrollTouch.ResetRunTouchY();
				}
			}
			if(mScrollAnim.IsScrolling())
			{
				mScrollAnim.Tick(deltaTime);
				mScrollPosition.y = mScrollAnim.GetCurValue();
			}

			// While mIsHide is set, FadeOut moves the alpha toward 1; otherwise FadeIn moves it
			// toward 0.
			if (mIsHide)
			{
				FadeOut(deltaTime);
			}
			else
			{
				FadeIn(deltaTime);
			}
		}
	}

	protected override void Draw( UiRenderState renderState )
	{
		if( mIsVisible && mIsEnable )
		{
			UiRect boundingRect = GetUiRect();
			if(Event.current.type==EventType.MouseUp && boundingRect.IsPointInRect(Event.current.mousePosition))
			{
				if( mScrollTouch.GetLastTouchY().IsEnd() && mScrollTouch.GetLastTouchY().HasMoved())
				{
					mScrollTouch.ResetLastTouchY();
				}
			}
			
			// A left-button press inside the control sets mIsHide, and a press outside it clears
			// it.
			if( Event.current.type == EventType.MouseDown && Input.GetMouseButton(0))
			{
				if (boundingRect.IsPointInRect(Event.current.mousePosition))
				{
					mIsHide = true;
				}
				else
				{
					mIsHide = false;
				}
			}

			// BeginScrollView draws with mScrollAlpha, then the earlier alpha is restored so the
			// buttons draw at their normal alpha.
			float oldControlAlpha = GUI.color.a;
			Color scrollColor = GUI.color;
			scrollColor.a = mScrollAlpha;
			GUI.color = scrollColor;
			Vector2 newContainPosition = GUI.BeginScrollView(GetRect(),mScrollPosition,mRectContainRect);
			Color oldColor = GUI.color;
			oldColor.a = oldControlAlpha;
			GUI.color = oldColor;
			
			// A position change made by the scroll view itself, such as dragging its bar, stops
			// any animated scroll and becomes the new position.
			if(newContainPosition!= mScrollPosition)
			{
				if(mScrollAnim.IsScrolling())
					mScrollAnim.StopScroll();
				mScrollPosition = newContainPosition;
			}

			for ( int i = 0; i < mButtonList.Count; i++ )
			{
				mButtonList[ i ].Render( renderState );
			}

			GUI.EndScrollView();
		}		
	}
	
	/// <summary>
	/// Places buttons in rows of mXCount; this requires mXCount above zero and at least one button.
	/// Example: with mXCount 3, 50x40 buttons and offset (5,10), buttons 0 to 2 sit at x 0, 55 and
	/// 110 with y 10, and button 3 sits at x 0, y 50.
	/// </summary>
	void CalcuPos()
	{
		int x = 0;
		int y = 0;
		int count = 0;
		for ( int i = 0; i < mButtonList.Count; i++ )
		{
			if(i%mXCount == 0)
			{
				x = 0 ;
				// The row y is the height of that row's first button times the row index, plus
				// mOffset.y.
				y = mButtonList[i].GetHeight() * count + mOffset.y;
				count++;
			}
			
			mButtonList[i].SetX(x);
			mButtonList[i].SetY(y);
			x += (mButtonList[i].GetWidth() + mOffset.x);
		}
		mRectContainRect.x = 0;
		mRectContainRect.y = 0;
		// The content height is the number of rows times the first button's height (80 for the
		// four buttons above), and the width is one button's width.
		mRectContainRect.height = count * mButtonList[0].GetHeight();
		mRectContainRect.width = mButtonList[0].GetWidth();
	}

	 void FadeIn(float deltaTime)
	{
		// Lerping by deltaTime*mAlphaSpeed closes a fixed share of the gap each tick; for example,
		// speed 5 at 0.02 s closes 10%.
		mScrollAlpha = Mathf.Lerp(mScrollAlpha, 0, deltaTime * mAlphaSpeed);
	}

	void FadeOut(float deltaTime)
	{
		mScrollAlpha = Mathf.Lerp(mScrollAlpha, 1, deltaTime * mAlphaSpeed);
	}

	public override void Main() 
	{
	}
}
