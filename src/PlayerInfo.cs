/*
 * Holds the player's counters and owned things in one lazily created instance, which loads itself
 * from PlayerPrefs on first use. SaveDic flattens dictionaries into strings and LoadDic rebuilds
 * them. Scalars are stored under their own keys and the four items under item0 to item3. BuyItem
 * and the potion purchase save at once; the pet purchases only change memory and leave saving to
 * the caller.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The player's money, unlocks, items and records. GetInstance loads what SaveLocalDatas saved.
/// </summary>
public class PlayerInfo {
	
	public int money;
	public int gold;
	public int NextUnlock_ID;
	public string vehicle = string.Empty;
	public string reserveluckyPotion = string.Empty;
	
	public Dictionary<string, string> unlockCharsDic = new Dictionary<string, string>();
	public Dictionary<string, int> characterLevels = new Dictionary<string, int>();
	public Dictionary<string, string> unlockPetsDic = new Dictionary<string, string>();
	public Dictionary<string, int> luckyPotions = new Dictionary<string, int>();
	
	// 0 dash, 1 shield, 2 last sprint, 3 relay
	public int[] items = new int[4];
	
	public int startGameCount;
	public int recordScore;
	public int recordScoreSub;
	public int recordPlayCount;
	public int recordGetMoney;
	public int recordDistance;
	
	private static PlayerInfo instance = null;
	public static PlayerInfo GetInstance() {
		if(instance == null) {
			instance = new PlayerInfo();
			instance.LoadLocalDatas();
		}
		return instance;
	}
	
	public void LoadLocalDatas() {
		money = PlayerPrefs.GetInt("money");
		gold = PlayerPrefs.GetInt("gold");
		vehicle = PlayerPrefs.GetString("vehicle");
		// Defaults apply only when the key is absent, so a fresh install gets CHAR1 unlocked ("Y")
		// at level 0 and no pets or potions. An empty default splits into one empty piece, which
		// LoadDic drops.
		unlockCharsDic = LoadDic("unlockChars", "CHAR1:Y", v => v);
		characterLevels = LoadDic("characterLevels", "CHAR1:0", int.Parse);
		unlockPetsDic = LoadDic("unlockPets", string.Empty, v => v);
		luckyPotions = LoadDic("luckyPotions", string.Empty, int.Parse);
		for(int i = 0; i < items.Length; i++) {
			items[i] = PlayerPrefs.GetInt("item" + i);
		}
		startGameCount = PlayerPrefs.GetInt("startGameCount");
		recordScore = PlayerPrefs.GetInt("recordScore");
		recordScoreSub = PlayerPrefs.GetInt("recordScoreSub");
		recordPlayCount = PlayerPrefs.GetInt("recordPlayCount");
		recordGetMoney = PlayerPrefs.GetInt("recordGetMoney");
		recordDistance = PlayerPrefs.GetInt("recordDistance");
	}
	
	public void SaveLocalDatas() {
		PlayerPrefs.SetInt("money", money);
		PlayerPrefs.SetInt("gold", gold);
		PlayerPrefs.SetString("vehicle", vehicle);
		SaveDic("unlockChars", unlockCharsDic);
		SaveDic("characterLevels", characterLevels);
		SaveDic("unlockPets", unlockPetsDic);
		SaveDic("luckyPotions", luckyPotions);
		for(int i = 0; i < items.Length; i++) {
			PlayerPrefs.SetInt("item" + i, items[i]);
		}
		PlayerPrefs.SetInt("startGameCount", startGameCount);
		PlayerPrefs.SetInt("recordScore", recordScore);
		PlayerPrefs.SetInt("recordScoreSub", recordScoreSub);
		PlayerPrefs.SetInt("recordPlayCount", recordPlayCount);
		PlayerPrefs.SetInt("recordGetMoney", recordGetMoney);
		PlayerPrefs.SetInt("recordDistance", recordDistance);
	}
	
	// Saved as "key:value|key:value".
	private static void SaveDic<T>(string key, Dictionary<string, T> dic) {
		List<string> pairs = new List<string>();
		foreach(KeyValuePair<string, T> pair in dic) {
			pairs.Add(pair.Key + ":" + pair.Value);
		}
		PlayerPrefs.SetString(key, string.Join("|", pairs.ToArray()));
	}
	
	private static Dictionary<string, T> LoadDic<T>(string key, string defaultValue, System.Func<string, T> parse) {
		Dictionary<string, T> dic = new Dictionary<string, T>();
		// Pieces that don't split into exactly two parts are skipped, so "A:1|bad|B:2" loads A and
		// B. A repeated key keeps its last value, and a non-numeric value in an int dictionary
		// makes parse throw.
		foreach(string pair in PlayerPrefs.GetString(key, defaultValue).Split('|')) {
			string[] kv = pair.Split(':');
			if(kv.Length == 2) {
				dic[kv[0]] = parse(kv[1]);
			}
		}
		return dic;
	}
	
	public void AddStarGame() {
		startGameCount++;
		SaveLocalDatas();
	}
	
	public bool IsEnableChar(string code) {
		return ShopDatas.GetInstance().charCodes.Contains(code);
	}
	
	public bool IsEnableVehicle(string code) {
		return ShopDatas.GetInstance().vehicleCodes.Contains(code);
	}
	
	/// <summary>
	/// Adds count of the item and takes the prices.
	/// </summary>
	public void BuyItem(int item, int count, int priceMoney, int priceGold) {
		// item must be 0 to 3 or the index throws; prices are subtracted as given, so the caller
		// checks funds.
		items[item] += count;
		money -= priceMoney;
		gold -= priceGold;
		SaveLocalDatas();
	}
	
	/// <summary>
	/// Adds count of the potion reserved in reserveluckyPotion.
	/// </summary>
	public void BuyLockyPotionItemRhino(int count, bool isShop) {
		int owned = 0;
		// With no entry for the reserved potion, owned stays 0: buying 3 gives 3, and buying 3
		// more gives 6.
		luckyPotions.TryGetValue(reserveluckyPotion, out owned);
		luckyPotions[reserveluckyPotion] = owned + count;
		SaveLocalDatas();
	}
	
	public bool IsPetUnlock(string petId) {
		return unlockPetsDic.ContainsKey(petId);
	}
	
	public bool BuyNormalPet(string petId, int price) {
		// A pet already owned, or a price above the player's coins, returns false and changes
		// nothing.
		if(IsPetUnlock(petId) || money < price) {
			return false;
		}
		money -= price;
		unlockPetsDic.Add(petId, "Y");
		return true;
	}
	
	public bool BuyRarePet(string petId, int price) {
		if(IsPetUnlock(petId) || gold < price) {
			return false;
		}
		gold -= price;
		unlockPetsDic.Add(petId, "Y");
		return true;
	}
}
