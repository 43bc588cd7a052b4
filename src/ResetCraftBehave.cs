/*
 * Blinks a player's craft and character for a fixed time after Start. Update switches both between
 * shown and hidden every INV_TIME seconds until TOTAL_TIME has passed, then End shows both again
 * and drops the player. Update does nothing until Start has set a player.
 */
using UnityEngine;
using System;
[Serializable]
public class ResetCraftBehave
{
    public readonly float INV_TIME;
    public readonly float TOTAL_TIME;//in second.

    public Player mBehavePlayer;
    public float mTickTime;
    public float mCollectTime;
    public bool mBeginFlash;

	public ResetCraftBehave ()
	{
		INV_TIME =0.3f;
		TOTAL_TIME = 2;
	}

    public virtual void Update(float deltaTime) 
    {
        if (!mBeginFlash)
            return;

        mTickTime += deltaTime;
        mCollectTime+=deltaTime;
        if(mTickTime< TOTAL_TIME)
        {
            if(mCollectTime >= INV_TIME)
            {
                // Subtracting instead of zeroing keeps the leftover time, so toggles stay on a 0.3
                // s grid. With small frames about six toggles fit in the 2 s.
                mCollectTime-=INV_TIME;
                // The character copies the craft's state, so both end up shown or both hidden.
                if(mBehavePlayer.GetPlayerCraft().IsShowFeature())
		        {
			        mBehavePlayer.GetPlayerCraft().ShowFeature(false);
			        mBehavePlayer.GetPlayerCharacter().ShowFeature(false);
		        }
		        else
		        {
			        mBehavePlayer.GetPlayerCraft().ShowFeature(true);
			        mBehavePlayer.GetPlayerCharacter().ShowFeature(true);
		        }
            }
            
        }
        else
            End();

    }

    public virtual bool IsBegin()
    {
        return mBeginFlash;
    }

    public virtual void Start(Player player)
    {
        mBeginFlash = true;
        mBehavePlayer = player;
        mTickTime = 0;
        mCollectTime = 0;
    }

    public virtual void End()
    {
        if(!mBeginFlash)
            return;

        mBeginFlash = false;
        mBehavePlayer.GetPlayerCraft().ShowFeature(true);
        mBehavePlayer.GetPlayerCharacter().ShowFeature(true);
        mBehavePlayer = null;
    }




    public virtual void Main() {}
}
