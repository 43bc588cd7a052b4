/*
 * A touch button with a count label drawn over a background box. The count is kept in iPropNumber,
 * and every change rewrites the label text. Draw renders the background and label inside the
 * button's rect after the button itself.
 */
using UnityEngine;

[System.Serializable]
public class UiPropButton : UiTouchButton
{

	public UiLabel mPropNum;
	public UiBox	mPropNumBg;
	protected int	iPropNumber = 0;
		
	public UiPropButton()
        : base()
    {
		mPropNum = new UiLabel();
		mPropNumBg = new UiBox();
	}

    public UiPropButton( UiPropButton  other )
        : base( other )
    {
		mPropNum 	= new UiLabel();
		// The label is created new rather than from other.mPropNum, so only the background is
		// built from the other button.
		mPropNumBg	= new UiBox( other.mPropNumBg );
	}

	public override void CreateChild()
    {
		AddChild( mPropNumBg );
		AddChild( mPropNum );
	}
	
	public virtual void SetPropNumber( int num  )
	{
		iPropNumber = num;
		mPropNum.SetText( num.ToString()) ;
	}
	
	public virtual int GetPropNumber( )
	{
		return iPropNumber;
	}
	
	/// <summary>
	/// Adds to the stored count, so a negative num lowers it, and the label shows the new total.
	/// </summary>
	public virtual void AddPropNumber( int num  )
	{
		iPropNumber += num;
		mPropNum.SetText( iPropNumber.ToString() );
	}

    public virtual void HideNum()
    {
        mPropNumBg.Hide();
        mPropNum.Hide();
    }

    public virtual void ShowNum()
    {
        mPropNumBg.Show();
        mPropNum.Show();
    }

	protected override void Draw( UiRenderState renderState )
	{
		base.Draw( renderState );

		// The group positions the background and label relative to the button.
		GUI.BeginGroup( GetRect() );
		
		mPropNumBg.Render( renderState );	

		mPropNum.Render( renderState );	
		
		GUI.EndGroup();
	}		

	 public override  void OnProcessResume(){
		// Only the label's resume is forwarded.
		mPropNum.OnProcessResume();
	}

    public override void Main()
    { 
    }
}
