/// <summary>
/// In-app purchase action codes, as in the IAP tables and PurchaseManager.
/// </summary>
public enum EIAPAction {
	UpgradeCar = 28601,
	Purchase50W = 38603,
}
