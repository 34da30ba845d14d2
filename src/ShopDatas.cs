using System.Collections.Generic;

/// <summary>
/// What this build offers: characters, rides and pets, with each pet's data.
/// </summary>
public class ShopDatas {
	
	// Pet codes by grade, '|'-separated: 2 normal, 3 rare.
	public string[] strPetList = { string.Empty, string.Empty, "PET1|PET2|PET3|PET4|PET5", "PET6|PET7|PET8" };
	
	public List<string> charCodes = new List<string> { "CHAR1", "CHAR2", "CHAR3", "CHAR4", "CHAR5" };
	public List<string> vehicleCodes = new List<string> { "RIDE1", "RIDE2", "RIDE3" };
	
	public Dictionary<string, PetData> petDatas = new Dictionary<string, PetData>();
	
	private static ShopDatas instance = null;
	public static ShopDatas GetInstance() {
		if(instance == null) {
			instance = new ShopDatas();
		}
		return instance;
	}
	
	private ShopDatas() {
		foreach(string grade in strPetList) {
			foreach(string code in grade.Split('|')) {
				if(code != string.Empty) {
					petDatas.Add(code, new PetData(code, code == "PET2" || code == "PET4" || code == "PET7", code == "PET7"));
				}
			}
		}
	}
	
	/// <summary>
	/// Null for a pet this build doesn't offer.
	/// </summary>
	public PetData GetPetData(string code) {
		PetData petData = null;
		petDatas.TryGetValue(code, out petData);
		return petData;
	}
}
