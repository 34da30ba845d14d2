/*
 * Shows a ranked player's preview: the name, the score and distance parsed from text and printed
 * with thousands commas, and the runner built from the info list; text that fails to parse shows
 * as 0.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A ranked player's name, score, distance and runner.
/// </summary>
public class UIWRPreviewPanel : MonoBehaviour {
	
	public UILabel lblName;
	public UILabel lblScore;
	public UILabel lblDistance;
	public CharacterPerview characterPerview;
	
	/// <summary>
	/// wrInfo: chrid, ridid, pt1id, chrlv, ridlv, ridev, pt2id, rune.
	/// </summary>
	public void Open(string name, List<string> wrInfo, string score, string dist) {
		gameObject.SetActive(true);
		lblName.text = name;
		int tmpScore = 0;
		int.TryParse(score, out tmpScore);
		lblScore.text = UIManager.GetCommaScore(tmpScore);
		int tmpDist = 0;
		int.TryParse(dist, out tmpDist);
		// A distance of "1500" prints as 1,500 followed by TextDatas.INFO_MITER.
		lblDistance.text = UIManager.GetCommaScore(tmpDist) + TextDatas.INFO_MITER;
		
		int chrLv = 0;
		int.TryParse(wrInfo[3], out chrLv);
		int ridLv = 0;
		int.TryParse(wrInfo[4], out ridLv);
		int ridEv = 0;
		int.TryParse(wrInfo[5], out ridEv);
		ShopDatas shopDatas = ShopDatas.GetInstance();
		// wrInfo needs all eight entries; a pet code the shop lacks is passed as null.
		characterPerview.Init(wrInfo[0], chrLv, wrInfo[1], ridLv, ridEv, shopDatas.GetPetData(wrInfo[2]), shopDatas.GetPetData(wrInfo[6]), wrInfo[7]);
		characterPerview.RefreshDisplay();
	}
}
