/*
 * Empty MonoBehaviour component with no fields or behaviour.
 */
using System;

using UnityEngine;

[Serializable]
public class CarDataParam : MonoBehaviour
{
	public CarDataParam()
	{
	}

	public virtual void Main()
	{
	}

}
