/*
 * A modal dialog with a logo and a text label; ShowMsg sets the text before showing it modally, so
 * the text is in place when it appears.
 */
using Boo.Lang;

#pragma warning disable 219
#pragma warning disable 414
#region Define

public class UipBlockDialog : UiDialog
{
	public override void CreateChild() 
	{
        AddControl(mLogo);
		AddControl(mText);
	}
	
	public UiLabel mText;
    public UiBox mLogo;

	public void ShowMsg( string text )
	{
		mText.SetText(text);
        ShowModal();
	}

	public override void Main() {}
}

#pragma warning restore 219
#pragma warning restore 414

#endregion
