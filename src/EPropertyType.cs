/// <summary>
/// Prop kinds owned by the player, ids 1..4 as the shop shows them.
/// </summary>
public enum EPropertyType {
	PropAcc = 1,
	PropAttack = 2,
	PropShadow = 3,
	PropShield = 4,
}
