using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Runs page animations: fades (the page alpha) and popups (the page scale). While any animation
/// runs, IsGlobalSkipEvent is true and the pages take no input. When an animation ends the page is
/// told through AnimCallBack, once per name even when a fade and a popup share it.
/// </summary>
[Serializable]
public class UiPageAnimationManager
{
	public enum EaseType
	{
		linear,
		easeInQuad,
		easeOutQuad,
	}

	internal enum AnimKind
	{
		Alpha,
		Scale,
	}

	/// <summary>Length of a fade, in seconds.</summary>
	public const float FADE_TIME = 0.3f;
	/// <summary>Length of a popup, in seconds.</summary>
	public const float POPUP_TIME = 0.2f;

	/// <summary>
	/// One running animation: a value moving from mFrom to mTo over mTime1 (mEase1), then on to mEnd
	/// over mTime2 (mEase2). With mDependsTime false it steps by the fixed step, whatever the frame
	/// time.
	/// </summary>
	[Serializable]
	public class AnimInfo
	{
		public string mAnimName;
		public bool mDependsTime = true;
		public bool mSkipOp = true;

		internal UiPage mPage;
		internal AnimKind mKind;
		internal EaseType mEase1;
		internal EaseType mEase2;
		internal Vector2 mFrom;
		internal Vector2 mTo;
		internal Vector2 mEnd;
		internal float mTime1;
		internal float mTime2;
		internal float mTimePass;
		internal UiScale mOldScale;

		public AnimInfo()
		{
		}

		public virtual bool IsSkipOp()
		{
			return mSkipOp;
		}

		internal bool IsFinish()
		{
			return mTimePass >= mTime1 + mTime2;
		}

		internal Vector2 GetValue()
		{
			if (mTimePass < mTime1)
				return Ease(mEase1, mFrom, mTo, mTimePass / mTime1);
			if (mTime2 <= 0f)
				return mTo;
			return Ease(mEase2, mTo, mEnd, (mTimePass - mTime1) / mTime2);
		}

		private static Vector2 Ease(EaseType ease, Vector2 from, Vector2 to, float t)
		{
			t = Mathf.Clamp01(t);
			if (ease == EaseType.easeInQuad)
				t = t * t;
			else if (ease == EaseType.easeOutQuad)
				t = t * (2f - t);
			return from + (to - from) * t;
		}
	}

	private List<AnimInfo> mAnimList = new List<AnimInfo>();

	public virtual AnimInfo AnimPageFadeIn(UiPage page, string animName, EaseType ease)
	{
		return AddAnim(page, animName, AnimKind.Alpha, ease, ease, new Vector2(0f, 0f), new Vector2(1f, 1f), new Vector2(1f, 1f), FADE_TIME, 0f);
	}

	public virtual AnimInfo AnimPageFadeOut(UiPage page, string animName, EaseType ease)
	{
		float a = page.GetAlpha();
		return AddAnim(page, animName, AnimKind.Alpha, ease, ease, new Vector2(a, a), new Vector2(0f, 0f), new Vector2(0f, 0f), FADE_TIME, 0f);
	}

	/// <summary>The page pops out from half size to full size.</summary>
	public virtual AnimInfo AnimPagePopupOut(UiPage page, string animName)
	{
		return AddAnim(page, animName, AnimKind.Scale, EaseType.easeOutQuad, EaseType.easeOutQuad, new Vector2(0.5f, 0.5f), new Vector2(1f, 1f), new Vector2(1f, 1f), POPUP_TIME, 0f);
	}

	/// <summary>
	/// The page scale, in percent shrunk, goes from (beginW, beginH) to (midW, midH) over time1 with
	/// ease1, then to full size over time2 with ease2 (so 80,60,30,30 pops a page open). When the
	/// second pair is the larger one (30,30,80,60) the page shrinks instead: to (midW, midH) over
	/// time1, then on to nothing over time2. The page's own scale is put back at the end.
	/// </summary>
	public virtual AnimInfo AnimScalePopup(UiPage page, string animName, EaseType ease1, EaseType ease2, int beginW, int beginH, int midW, int midH, float time1, float time2)
	{
		Vector2 from = new Vector2(1f - beginW / 100f, 1f - beginH / 100f);
		Vector2 mid = new Vector2(1f - midW / 100f, 1f - midH / 100f);
		Vector2 end = (midW + midH > beginW + beginH) ? Vector2.zero : new Vector2(1f, 1f);
		return AddAnim(page, animName, AnimKind.Scale, ease1, ease2, from, mid, end, time1, time2);
	}

	private AnimInfo AddAnim(UiPage page, string animName, AnimKind kind, EaseType ease1, EaseType ease2, Vector2 from, Vector2 to, Vector2 end, float time1, float time2)
	{
		AnimInfo info = new AnimInfo();
		info.mPage = page;
		info.mAnimName = animName;
		info.mKind = kind;
		info.mEase1 = ease1;
		info.mEase2 = ease2;
		info.mFrom = from;
		info.mTo = to;
		info.mEnd = end;
		info.mTime1 = time1;
		info.mTime2 = time2;
		// A new animation of the same kind replaces the running one.
		for (int i = mAnimList.Count - 1; i >= 0; i--)
		{
			AnimInfo old = mAnimList[i];
			if ((object)old.mPage == (object)page && old.mKind == kind)
			{
				mAnimList.RemoveAt(i);
				if (kind == AnimKind.Scale)
					info.mOldScale = old.mOldScale;
			}
		}
		if (kind == AnimKind.Scale && info.mOldScale == null)
			info.mOldScale = new UiScale(page.GetScale());
		mAnimList.Add(info);
		page.BeginAnimation(info);
		// The scale waits for Update: a page that starts a popup while it draws must end its GUI
		// pass with the scale it began it with.
		if (kind == AnimKind.Alpha)
			Apply(info);
		return info;
	}

	private static void Apply(AnimInfo info)
	{
		Vector2 v = info.GetValue();
		if (info.mKind == AnimKind.Alpha)
		{
			info.mPage.SetAlpha(v.x);
		}
		else
		{
			// A zero scale would mean "unscaled", so the smallest drawn scale is kept above it.
			info.mPage.SetScaleWidth(Mathf.Max(v.x, 0.01f));
			info.mPage.SetScaleHeight(Mathf.Max(v.y, 0.01f));
		}
	}

	public virtual bool IsGlobalSkipEvent()
	{
		for (int i = 0; i < mAnimList.Count; i++)
			if (mAnimList[i].IsSkipOp())
				return true;
		return false;
	}

	public virtual void Update(float deltaTime)
	{
		List<AnimInfo> list = new List<AnimInfo>(mAnimList);
		for (int i = 0; i < list.Count; i++)
		{
			AnimInfo info = list[i];
			if (!mAnimList.Contains(info))
				continue;
			if (!info.mPage)
			{
				mAnimList.Remove(info);
				continue;
			}
			info.mTimePass += info.mDependsTime ? deltaTime : Time.fixedDeltaTime;
			Apply(info);
			if (info.IsFinish())
				Finish(info);
		}
	}

	private void Finish(AnimInfo info)
	{
		mAnimList.Remove(info);
		UiPage page = info.mPage;
		if (info.mKind == AnimKind.Scale)
		{
			page.SetScaleWidth(info.mOldScale.GetWidth());
			page.SetScaleHeight(info.mOldScale.GetHeight());
		}
		bool pageDone = true;
		bool nameDone = true;
		for (int i = 0; i < mAnimList.Count; i++)
		{
			if ((object)mAnimList[i].mPage != (object)page)
				continue;
			pageDone = false;
			if (mAnimList[i].mAnimName == info.mAnimName)
				nameDone = false;
		}
		if (pageDone)
			page.EndAnimation();
		if (nameDone)
			page.AnimCallBack(info);
	}

	/// <summary>The scene's pages go with it: their animations are dropped unfinished.</summary>
	public virtual void OnBeforeSceneDestroy()
	{
		for (int i = mAnimList.Count - 1; i >= 0; i--)
		{
			AnimInfo info = mAnimList[i];
			if (info.mPage && info.mPage.IsStatic())
				continue;
			mAnimList.RemoveAt(i);
			if (info.mPage)
				info.mPage.EndAnimation();
		}
	}

	public virtual void Main() {}
}
