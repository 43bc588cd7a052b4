/*
 * Unity debug panel for editing the player camera's distance and height limits and the host
 * craft's scale at runtime. OnGUI shows a Show button until it is pressed, then seven text fields
 * whose values take effect only when Close is pressed.
 */
using UnityEngine;
using System;

[Serializable]
public class SceneCameraTester : MonoBehaviour
{
	public float mMinDistance;
	public float mMaxDistance;
	public float mMinHeight;
	public float mMaxHeight;
	public float mScaleX;
	public float mScaleY;
	public float mScaleZ;
	public bool mShowUI;
	
	/// <summary>
	/// Defaults used until edited; mShowUI starts false, so the panel begins collapsed.
	/// </summary>
	public SceneCameraTester ()
	{
		mMinDistance = 3.8f;
		mMaxDistance = 5.6f;
		mMinHeight = 0.8f;
		mMaxHeight = 1.6f;
		
		mScaleX = 5;
		mScaleY = 5;
		mScaleZ = 5;
	}

	public virtual void OnGUI()
	{
		if( mShowUI == true )
		{
			// On each OnGUI call the field shows the current number and ParseField reads it back,
			// so text that does not parse is dropped and the last valid number reappears on the
			// next call.
			mMinDistance = ParseField( GUILayout.TextField( mMinDistance.ToString(), 30 ), mMinDistance );
			mMaxDistance = ParseField( GUILayout.TextField( mMaxDistance.ToString(), 30 ), mMaxDistance );
			mMinHeight = ParseField( GUILayout.TextField( mMinHeight.ToString(), 30 ), mMinHeight );
			mMaxHeight = ParseField( GUILayout.TextField( mMaxHeight.ToString(), 30 ), mMaxHeight );
			
			mScaleX = ParseField( GUILayout.TextField( mScaleX.ToString(), 30 ), mScaleX );
			mScaleY = ParseField( GUILayout.TextField( mScaleY.ToString(), 30 ), mScaleY );
			mScaleZ = ParseField( GUILayout.TextField( mScaleZ.ToString(), 30 ), mScaleZ );
			
			if( GUILayout.Button( "Close" ) == true )
			{
				// Only here do the edits reach the game: the limits go to the player camera and
				// the scale goes to the host player's craft.
				PlayerCamera pc = CameraManager.Instance().GetPlayerCamera();
				pc.mMinDistance = mMinDistance;
				pc.mMaxDistance = mMaxDistance;
				pc.mMinHeight = mMinHeight;
				pc.mMaxHeight = mMaxHeight;
				
				PlayerCraft pCraft = (PlayerCraft)((Player)G.PlayerMgr.GetHostPlayer()).GetPlayerCraft();
				pCraft.SetLocalScale( new Vector3( mScaleX, mScaleY, mScaleZ ) );
				
				mShowUI = false;
			}
		}
		else
		{
			if( GUILayout.Button( "Show" ) == true )
			{
				mShowUI = true;
			}
		}
	}

	private static float ParseField( string text, float current )
	{
		double value;
		if( double.TryParse( text, out value ) == true )
		{
			return (float)value;
		}
		return current;
	}

	public virtual void Main(){}
}
