/*
 * Unity component with an empty Main method and no data fields.
 */
using System;
using UnityEngine;

[Serializable]
public class RacingGameData : MonoBehaviour
{
    public void Main()
    {
    }
}
