/*
 * Base component whose virtual Load and Main hooks do nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class LoaderBase : MonoBehaviour
{
	public virtual void Load()
	{
	}

	public virtual void Main()
	{
	}
}
