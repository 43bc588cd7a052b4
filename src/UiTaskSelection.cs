/*
 * Horizontal strip of MsgItem children built from a template. It shows mCount items starting at
 * mStartIndex. Each item is cloned from msgItem, started on the parent page, and kept both as a
 * child and in msgList. Every change to the list or to the window recomputes x positions through
 * CalculatePos. MoveLeft and MoveRight slide the window by one item, and Draw renders only the
 * visible slice inside a GUI group.
 */
using UnityEngine;
using System.Collections.Generic;

[ System.Serializable ]
public class UiTaskSelection : UiControl
{
	public MsgItem msgItem;
	public MsgItem[] msgItems;
	public UiOffset mOffset;
	public int mCount;
	
	private List< MsgItem > msgList = new List< MsgItem >();
	/// <summary>
	/// Auto id counter. Only the AddItem overloads without an id advance it, and Clear resets it to
	/// 0.
	/// </summary>
	private int mIndex = 0;
	private int mEndPos = 0;
	private int mStartIndex = 0;
	
	public override void CreateChild()
	{
	}
	
	/// <summary>
	/// Appends to the end of the list, so the new item becomes visible only if its index falls
	/// inside the current window.
	/// </summary>
	public MsgItem AddItem( string title )
	{
		MsgItem item = new MsgItem( msgItem );
		item.SetTitle( title );
		item.Startup( GetParentPage() );
		item.SetId( mIndex );
		AddChild( item );
		msgList.Add( item );
		mIndex++;
		CalculatePos();
		return item;
	}

	public MsgItem AddItem( byte[] title )
	{
		MsgItem item = new MsgItem( msgItem );
		item.SetTitle( StringEx.FromUnicodeByte( title ) );
		item.Startup( GetParentPage() );
		item.SetId( mIndex );
		AddChild( item );
		msgList.Add( item );
		mIndex++;
		CalculatePos();
		return item;
	}

	public MsgItem AddItem( string title , int id )
	{
		MsgItem item = new MsgItem( msgItem );
		item.SetTitle( title );
		item.Startup( GetParentPage() );
		item.SetId( id );
		AddChild( item );
		msgList.Add( item );
		CalculatePos();
		// This overload also refreshes msgItems from the list.
		msgItems = msgList.ToArray ();
		return item;
	}

	public MsgItem AddItem( byte[] title , int id )
	{
		MsgItem item = new MsgItem( msgItem );
		item.SetTitle( StringEx.FromUnicodeByte( title ) );
		item.Startup( GetParentPage() );
		item.SetId( id );
		AddChild( item );
		msgList.Add( item );
		CalculatePos();
		return item;
	}


	/// <summary>
	/// Removes only the first item with a matching id.
	/// </summary>
	public void Remove( int id )
	{
		MsgItem remove = null;
		foreach( MsgItem item in msgList )
		{
			if( item.GetId() == id )
			{
				remove = item;
				break;
			}
		}
		msgList.Remove( remove );
		DeleteChild( remove );
		CalculatePos();
	}
	
	public void Remove( MsgItem item )
	{
		if( msgList.Contains( item ) )
		{
			msgList.Remove( item );
			DeleteChild( item );
		}
		
		CalculatePos();
	}
	
	public void Clear()
	{
		msgList.Clear();
		ClearChild();
		mIndex = 0;
		mStartIndex = 0;
		CalculatePos();
	}
	
	public void Reset( int id )
	{
		foreach( MsgItem item in msgList )
		{
			if( item.GetId() != id )
			{
				item.SetClick( false );
			}
		}
	}

	public void Reset( MsgItem target )
	{
		foreach( MsgItem item in msgList )
		{
			if( item != target )
			{
				item.SetClick( false );
			}
		}
	}

	/// <summary>
	/// Returns the id when the item lies inside the visible window. When it lies outside, the
	/// method clears the item's click state and returns -1. It also returns -1 when no item has the
	/// id. Example: with mStartIndex 2 and mCount 3, only indices 2 to 4 count as visible.
	/// </summary>
	public int MoveReset( int id )
	{
		int index = 0;
		for (index=0; index<msgList.Count; index++) {
			if( msgList[index].GetId()==id){
				break;
			}
		}
		if( index >= msgList.Count )
		{
			return -1;
		}
		else if( index < mStartIndex || index >= mStartIndex+mCount )
		{
			msgList[index].SetClick( false );
			return -1;
		}
		return id;
	}
	
	public void Reset()
	{
		foreach( MsgItem item in msgList )
		{
			item.SetClick( false );
		}
	}
	
	public int GetCount()
	{
		return msgList.Count;
	}
	
	public void MoveLeft()
	{
		// Decrements, then undoes the step if the result is below 0, so the window never starts
		// before the first item.
		if( --mStartIndex < 0 )
			mStartIndex++;
		CalculatePos();
	}
	
	public void MoveRight()
	{
		// Example: with 5 items, mCount 3 and start 2, incrementing gives 3, and 3+3 > 5 restores
		// 2. A list shorter than mCount keeps the start at 0.
		if( ++mStartIndex + mCount > msgList.Count )
			mStartIndex--;
		CalculatePos();
	}

	protected override void Draw( UiRenderState renderState )
	{
		GUI.BeginGroup( GetRect() );
		// The loop stops early when the window runs past the end of the list.
		for( int i = mStartIndex; i < mStartIndex + mCount; i ++ )
		{
			if( i > msgList.Count - 1 )
				break;

			msgList[ i ].Render( renderState );
		}
		GUI.EndGroup();
	}
	
	void CalculatePos()
	{
		int x = 0;
		int y = 0;
		// Only visible items are repositioned. Items outside the window keep their last x.
		for( int i = mStartIndex; i < mStartIndex + mCount; i ++ )
		{
			if( i > msgList.Count - 1 )
				return;
			
			// x already includes one offset per earlier item, and the index term adds another.
			// Example: with offset 10 and widths of 100, items land at 0, 120 and 240.
			msgList[ i ].SetX( x + ( i - mStartIndex ) * mOffset.x );
			if( msgList[ i ]._mBgNormal )
				x += msgList[ i ]._mBgNormal.width + mOffset.x;
			else
				x += msgList[ i ].GetWidth() + mOffset.x;
		}
	}
}
