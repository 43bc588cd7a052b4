/*
 * Unity component with no state whose Main method does nothing.
 */
using UnityEngine;

public class AndroidInputDefine : MonoBehaviour {
	
	public void Main(){
		
	}
}
