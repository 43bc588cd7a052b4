/*
 * Empty MonoBehaviour with a no-argument constructor and an empty Main.
 */
using UnityEngine;


// 这个类是用来管理玩家具体座驾上的人物形象的
[System.Serializable]
public class PlayerAvatar : MonoBehaviour
{
	public PlayerAvatar ()
	{
	}

    public virtual void Main()
    {
        
    }
}
