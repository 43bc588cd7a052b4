/*
 * Unity component whose Main method does nothing and holds no state.
 */
using System;
using UnityEngine;

[Serializable]
public class ConfigDesc : MonoBehaviour
{
	public virtual void Main()
	{
	}
}
