/*
 * Empty MonoBehaviour: its constructor, regions and virtual Main contain no code.
 */
using UnityEngine;

[System.Serializable]
public class CGMMKeys : MonoBehaviour {

	public CGMMKeys() {
		
	}
	
	#region function
	#endregion
	
	#region interface
	#endregion
	
	#region tools
	#endregion

	public virtual void Main () {

	}
}
