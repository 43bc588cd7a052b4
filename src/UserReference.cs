using UnityEngine;

/// <summary>
/// add to all snipe-eligble-object(such as monster,item etc) ,for dis calculate
/// </summary>
public class UserReference : MonoBehaviour {
}
