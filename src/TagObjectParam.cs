/*
 * Component holding a serialized list of float parameters attached to a GameObject.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class TagObjectParam : MonoBehaviour
{
	public List<float> mParamFloat;

	public TagObjectParam()
	{
		mParamFloat = new List<float>();
	}

	public virtual void Main()
	{
	}
}
