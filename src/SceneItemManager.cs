/*
 * Spawns the obstacle objects for a scene from a per-scene CSV table. Each line becomes one
 * instance of the Hinder prefab, placed and rotated from six floats. The caller receives the
 * spawned objects and owns them.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class SceneItemManager
{
    //障碍物Prefab路径
    private readonly string ITEM_CONFIG_PATH = "config/SceneItem/Hinder_";
    private readonly string ITEM_PATH = "Item/Hinder";
    private static SceneItemManager mInstance = null;
    public SceneItemManager()
    {
    }
    
    public static SceneItemManager  Instance()
    {
        if (mInstance == null)
            mInstance = new SceneItemManager();
        return mInstance;
    }
	
	public virtual void Release()
	{
	}
	
	public virtual GameObject[] Load( string sceneName )
	{
		// Example: the scene "Forest" reads "config/SceneItem/Hinder_Forest.csv".
		string path = ITEM_CONFIG_PATH + sceneName + ".csv" ;
        Csv mCsv = new Csv( path );
        // Returns null when the file cannot be read. The returned array can still be empty if
        // every prefab load fails.
        if ( !mCsv.CanRead() )
            return null;
		List<GameObject> itemList = new List<GameObject>();
        while (mCsv.CanRead())
        {
			GameObject go = ObjectLoader.LoadGameObject( ITEM_PATH );
            if ( go )
            {
                // C# evaluates arguments left to right, so the columns are read as x, y, z and
                // then as pitch, yaw, roll in degrees.
                go.transform.position = new Vector3(mCsv.ReadFloat(), mCsv.ReadFloat(), mCsv.ReadFloat());
                go.transform.rotation = Quaternion.Euler(mCsv.ReadFloat(), mCsv.ReadFloat(), mCsv.ReadFloat());
				itemList.Add( go );
            }
            // Advances even when the prefab failed to load, so that line's values are skipped
            // rather than shifted onto the next object.
            mCsv.NextLine();
        }
        mCsv.Close();
        mCsv = null;
		return itemList.ToArray();
	}
}
