/*
 * A keyboard-driven demo of page masking. A clears the guest controls, and B borrows the "Garage"
 * control of the default background page as a guest; each refreshes the mask and shows the page. C
 * hides it.
 */
using UnityEngine;

using Boo.Lang;

#pragma warning disable 219
#pragma warning disable 414
#region Define

public class UipMaskExample : UiPage
{
	public override void DoUpdate( float deltaTime )
	{
		if ( Input.GetKeyDown( KeyCode.A ) )
		{
			ClearGuestControl();
			
			RefreshMask();
			
			Show();
		}
		
		if ( Input.GetKeyDown( KeyCode.B ) )
		{
			UiPage page = G.UiMgr.GetUiPage( typeof( UipDefaultBackGround ) );
			if ( page )
			{
				AddGuestControl( page.GetControl( "Garage" ) );
			
				RefreshMask();
						
				Show();
			}
		}
		
		if ( Input.GetKeyDown( KeyCode.C ) )
		{
			Hide();
		}
	}
	
	protected void MakeExample()
	{
		// Shows the page with no guest controls, and only if the first-main page exists.
		UiPage page = G.UiMgr.GetUiPage( typeof( UipFirstMain ) );
		if ( page )
		{
			ClearGuestControl();
			Show();
		}
	}

	public override void Main() {}
}

#pragma warning restore 219
#pragma warning restore 414

#endregion
