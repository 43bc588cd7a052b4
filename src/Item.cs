/*
 * Scene object built from a prefab under "Items/". A 1-unit trigger sphere is added for contact
 * detection. Update drives a respawn timer that reactivates the object once rebornTime seconds
 * have accumulated. Release destroys the instantiated GameObject and drops its references.
 */
using UnityEngine;

[System.Serializable]
public class Item 
{
    private readonly string SPHERE_COLLIDER = "SphereCollider";
    //物件Prefab路径
    protected readonly string ITEM_PATH = "Items/";
    protected SphereCollider mSphere;
    protected GameObject mItem;
    /// <summary>
    /// Spawn position; it is stored only here, and subclasses apply it to the transform.
    /// </summary>
    protected Vector3 Pos;
    protected Transform mTransform;
    protected bool mAlive;
    /// <summary>
    /// Seconds accumulated toward rebornTime.
    /// </summary>
    protected float timePass;
    protected int mIndex;
    /// <summary>
    /// A value of -1 disables respawning.
    /// </summary>
    protected float rebornTime;
    /// <summary>
    /// Returned by GetExtraInfo; nothing in this class sets it.
    /// </summary>
    protected int extraInfo;
    public Item()
	{
    }
	
    public virtual void Init( string name )
    {
        // If the prefab fails to load, mItem stays null and the item is never marked alive.
        mItem = ObjectLoader.LoadGameObject( ITEM_PATH + name ) as GameObject;
        if (  mItem )
        {
            // Trigger collider, so overlaps raise trigger events without physical collision.
            mSphere = mItem.AddComponent( SPHERE_COLLIDER ) as SphereCollider;
            if ( mSphere )
            {
                mSphere.isTrigger = true;
                mSphere.radius = 1f;
            }
            mTransform = mItem.transform;
            mAlive = true;
        }		
    }

    public virtual void SetPos( Vector3 pos )
    {
        Pos = pos;
    }
	
    /// <summary>
    /// Example: with rebornTime 3 and 60 frames of 0.05 s, the timer reaches 3 after 60 frames,
    /// resets to 0 and shows the object.
    /// </summary>
    public virtual void Update( float deltaTime )
    {
        timePass += deltaTime;
        if (rebornTime != -1 && timePass >= rebornTime)
        {
            timePass = 0;
            Show(true);
        }
    }
	
    public virtual void Release()
    {
        if ( mSphere )
            mSphere = null;
        if ( mTransform )
            mTransform = null;
        if ( mItem )
        {
            GameObject.Destroy( mItem );
            mItem = null;
        }
    }

    protected virtual void Show( bool alive )
    {
        mAlive = alive;
        if ( mItem )
            mItem.SetActiveRecursively( mAlive );
    }

    public virtual int GetExtraInfo()
    {
        return extraInfo;
    }
}
