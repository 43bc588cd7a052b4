/*
 * A serializable MonoBehaviour whose only member is an empty virtual Main method.
 */
using UnityEngine;

[System.Serializable]
public class NetMsgDefine : MonoBehaviour {
	public virtual void Main () {
	}

}
