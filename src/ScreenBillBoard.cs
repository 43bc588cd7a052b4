/*
 * Declares an empty MonoBehaviour whose body adds no fields or behaviour.
 */
using UnityEngine;

public class ScreenBillBoard : MonoBehaviour
{
}
