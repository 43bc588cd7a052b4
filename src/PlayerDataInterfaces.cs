/// <summary>
/// Declares listener interfaces for wallet, car count, car level, property counts, purchases, level
/// unlocks and rank data; IRanker alone has several methods, the rest one each.
/// </summary>
public interface IOwnCar {
	void OnChangeCarCount(int curValue);
}

public interface IPropertyUpdate {
	void OnChangeProperty(int propType, int count);
}

public interface IPurchase {
	void onPurchase(int type);
}

public interface IRanker {
	void UpdateRankerText(G2C_RequestRankInfo info);
	void UpdateRanker(G2C_TopList lisr);
	void GetIMSI(string str);
}

public interface IUnlockAllLevel {
	void OnUnlockAllLevel();
}

public interface IUpgradeCar {
	void OnUpgradeCarLevel(int newLevel);
}

public interface IWallet {
	void OnChangeWallet(int curValue);
}
