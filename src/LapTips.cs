/*
 * Shows a lap tip as a CoEffect from one of two templates and keeps at most one tip id at a time.
 * Reaching the second lap or the last lap deletes the current tip and creates the matching one.
 */
using System;

[Serializable]
public class LapTips 
{
    public readonly int NO2_LAP;
    public readonly int LAST_LAP;

    private int mTipEffectID;

    public LapTips()
    {
        NO2_LAP = EffectFactory.OP_START_ID + (int)EffectFactory.EFffectOp.SHOW_LAP_2;
        LAST_LAP = EffectFactory.OP_START_ID + (int)EffectFactory.EFffectOp.SHOW_LAP_3;
        mTipEffectID = 0;
    }

	public virtual void Activate ( int curLap, int maxLap )
	{
		// The last lap is checked first, so with maxLap 2 the second lap shows the last-lap tip.
		if( curLap == maxLap )
		{
			DeleteEffect();
			CreateEffect( LAST_LAP );
		}
		else if( curLap == 2 )
		{
			DeleteEffect();
			CreateEffect( NO2_LAP );
		}
	}
	
	public virtual void PreCreated ()
	{
        // Each tip is created and deleted at once; because new CoEffects wait in the manager's
        // pending set, they are destroyed before ever being ticked.
        CreateEffect(NO2_LAP);
        DeleteEffect();
        CreateEffect(LAST_LAP);
        DeleteEffect();
	}
	
	public virtual void Deactivate ()
	{
		DeleteEffect();
	}
	
	private void CreateEffect( int id )
	{
		CoEffectDesc desc = new CoEffectDesc();
		desc.mTemplateID = id;
		// A failed creation stores 0, which DeleteEffect treats as no tip.
		mTipEffectID = G.EffectMgr.CreateCoEffect(desc);
	}
	
	private void DeleteEffect()
	{
		if( mTipEffectID == 0 )
			return ;
		
		CoEffect effectCur = G.EffectMgr.GetCoEffect(mTipEffectID);
		
		if( effectCur != null )
		{
			G.EffectMgr.DestroyCoEffect(mTipEffectID);
		}
		mTipEffectID = 0;
	}
}
