/*
 * Shows a scrollable column of per-map best-time entries. UiLocalRankList builds one
 * UiLocalRankItem for each map through AddItem. It keeps a RankUiData record at the same index in
 * a parallel list, and SetMapBestTime relies on that to reach the matching item's timer. Once
 * items are added, AutoCaclContainRect stacks them vertically and sizes the scroll content. Draw
 * then renders the items inside a scroll view. UipLocalRankList is an empty MonoBehaviour.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class UiLocalRankItem : UiControl
{
    public Texture2D mBackground;
    public UiRect mMapRect;
    public Texture2D mMapImage;
    public UiTimeCount mTime;

	public UiLocalRankItem()
	{}

    public virtual void SetMapImage( Texture2D tex )
    {
      mMapImage = tex;
    }
	
    public virtual  void SetMapRect( UiRect rect )
    {
    mMapRect = rect;
    }
	
	public override void  Init ()
	{
        if (mTime == null)
        {
            mTime = new UiTimeCount();
        }
    }
	
	protected override void  Draw (UiRenderState renderState)
	{
		// Drawing happens only on Repaint events, so layout and input passes skip the group and
		// the textures entirely.
		if( Event.current.type != EventType.Repaint ) {
			return;
		}
		
		// The group makes the background, map image and timer positions relative to the item's own
		// rect.
		GUI.BeginGroup(GetRect());
		
		if( mBackground ) {
			// The background is drawn at its own pixel size from the group origin and is not
			// fitted to the item rect.
			GUI.DrawTexture(new Rect(0,0,mBackground.width, mBackground.height),
				mBackground, ScaleMode.StretchToFill, true);
		}
		
		if( mMapImage ) {
			GUI.DrawTexture(mMapRect.ToRect(), mMapImage, ScaleMode.ScaleAndCrop, true);
		}

        mTime.Render(renderState);
		
		GUI.EndGroup();
	}
}

[System.Serializable]
public class UiLocalRankList : UiControl
{
    [System.Serializable]
    public class RankUiData
    {
        public int mMapID;
        public float mTime;
        public RankUiData()
        {
            mMapID = 0;
            mTime = 0;
        }
    }

    public UiRect mContainRect;
    public UiOffset mContainOffset;
    public int mContainSpace;

    public Texture2D mItemBackground;
    public UiTimeCount mItemTime;
    public UiRect mMapImageRect;
    protected Vector2 mScrollPosition;

    protected List<RankUiData> mRankUiDataList;
    protected List<UiLocalRankItem> mRankItem;



    public UiLocalRankList()
    {
        mScrollPosition = Vector2.zero;
        mRankUiDataList = new List<RankUiData>();
        mRankItem = new List<UiLocalRankItem>();
    }

    public virtual void SetMapBestTime(int mapID, float bestTime)
    {
        // Only the first record with a matching map ID is updated, and an ID never passed to
        // AddItem changes nothing. The same index is used for mRankItem because AddItem appends to
        // both lists together.
        for (int i = 0; i < mRankUiDataList.Count; ++i)
        {
            if (mRankUiDataList[i].mMapID == mapID)
            {
                mRankUiDataList[i].mTime = bestTime;
                mRankItem[i].mTime.SetTime(bestTime);
                break;
            }
        }
    }

    /// <summary>
    /// Needs mItemBackground to be set, because the item's width and height are taken from it. The
    /// item's timer takes its rect and prefab from the mItemTime template. The item's Y stays unset
    /// until AutoCaclContainRect runs.
    /// </summary>
    public virtual UiLocalRankItem AddItem(int mapID)
    {
        UiLocalRankItem item = new UiLocalRankItem();
        item.Init();
        item.mTime.CopyFrom(mItemTime);
        item.mBackground = mItemBackground;
        item.SetWidth(mItemBackground.width);
        item.SetHeight(mItemBackground.height);

        item.SetMapRect(mMapImageRect);

        // New records keep a time of 0 until SetMapBestTime fills them.
        RankUiData data = new RankUiData();
        data.mMapID = mapID;
        mRankUiDataList.Add(data);
        mRankItem.Add(item);
        return item;
    }

    public virtual void AutoCaclContainRect()
    {
        // Items are stacked top-down from the offset, with mContainSpace only between neighbours,
        // and the offset is added again at the top and bottom. For two items 50 high, a space of
        // 10 and an offset y of 5, the items sit at y 5 and 65 and the content height is 50 + 60 +
        // 10 = 120.
        mContainRect.width = 0;
        mContainRect.height = 0;
        int y = mContainOffset.y;
        int maxWidth = 0;
        for (int i = 0; i < mRankItem.Count; ++i)
        {
            mRankItem[i].SetY(y);
            y += (mRankItem[i].GetHeight() + mContainSpace);
            mContainRect.height += mRankItem[i].GetHeight() + (i > 0 ? mContainSpace : 0);
            if (mRankItem[i].GetWidth() > maxWidth)
            {
                maxWidth = mRankItem[i].GetWidth();
            }
        }

        mContainRect.height += 2 * mContainOffset.y;
        mContainRect.width = maxWidth + 2 * mContainOffset.x;
    }

    protected override void Draw(UiRenderState renderState)
    {
        // The scrollable content area is mContainRect, so AutoCaclContainRect must run after the
        // items are added for scrolling to cover them all. Items render in content coordinates.
        Vector2 newTransform = GUI.BeginScrollView(GetRect(), mScrollPosition, mContainRect.ToRect());
        if (newTransform != mScrollPosition)
        {
            mScrollPosition = newTransform;
        }

        for (int i = 0; i < mRankItem.Count; ++i)
        {
            mRankItem[i].Render(renderState);
        }
        GUI.EndScrollView();
    }
}

[System.Serializable]
public class UipLocalRankList : MonoBehaviour
{
	public UipLocalRankList()
	{}
	
	public virtual void  Main ()
	{}
}
