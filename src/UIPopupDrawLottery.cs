/*
 * Runs an eight-card lottery popup in which spending money buys one draw and spending gold buys
 * five, after which the player flips cards one at a time to win random prizes. Both purchase
 * handlers take the cost, disable the buttons and flip any face-up cards to their backs. They then
 * chain timed Invoke calls that play the shuffle and finally allow drawing with the draw count
 * set. Each card click rolls a prize, grants it through PlayerInfo, writes it onto that card and
 * flips it, and once no draws remain the buttons come back after a delay. The locker flag and the
 * per-card face-up list are the shared state that keeps clicks, flips and closing from
 * overlapping.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

////////////////////////////////////////////////////////////////////////
// UIPopupDrawLottery
public class UIPopupDrawLottery : MonoBehaviour {

	public UIMoneyViewer viewerMoney;
	public UIMoneyViewer viewerGold;


	public GameObject popupPetDetail; 
	public UIPopupChangePet popupChangePet; 


	public tk2dAnimatedSprite finger1;
	public tk2dAnimatedSprite finger2;
	
	public UILabel lblTip;
	public UIButton btnBuy;
	public UIButton btnBuyX5;
	public UIButton btnClose;
	public List<GameObject> objCard = new List<GameObject> ();
	
	public List<UIButton> btnCard = new List<UIButton> ();
	public List<GameObject> cardFace = new List<GameObject> ();
	
	public List<UISprite> item = new List<UISprite> ();
	public List<UILabel> itemNumber = new List<UILabel> ();
	
	public List<UILabel> lblItemName = new List<UILabel>();
	
	public List<GameObject> objLight = new List<GameObject>();
	public GameObject AllCard;
	
	/// <summary>
	/// One flag per card, true while that card shows its face; purchase and close flip back only
	/// the flagged cards, and the shuffle end sets all eight to false.
	/// </summary>
	private List<bool> isCardStatusFace;
	
	/// <summary>
	/// True while flips, the shuffle, closing or the reveal of a won pet are under way; card clicks
	/// and Close do nothing while it is set.
	/// </summary>
	private bool locker;
	/// <summary>
	/// Stops the finger hint from restarting until fingerDisappear clears this flag 1.6 s after the
	/// hint appears.
	/// </summary>
	private bool fingerLocker;
	
	/// <summary>
	/// Draws left from the last purchase: set to 1 or 5 when the shuffle ends and lowered by one
	/// for each card flipped.
	/// </summary>
	private int canBuy;
	
	static Dictionary<string, int> fv = new Dictionary<string, int> ();
	
	
	/// <summary>
	/// Resets the popup to its preview state: all eight cards count as face up and show a sample
	/// prize, no draws are left, and the card buttons are hidden behind visible faces.
	/// </summary>
	public void Open () {	
		isCardStatusFace =new List<bool>
	    {
			true,true,true,true,true,true,true,true
		};
		canBuy = 0;
		locker = false;
		finger1.gameObject.SetActive(false);
		finger2.gameObject.SetActive(false);
		lblTip.text = "抽奖就有机会获得高级道具,\n还有机会获得红宝石哦!";
		this.viewerMoney.RefreshValues ();
		this.viewerGold.RefreshValues ();
		
		
		
		
		item[0].spriteName = "item_super_dashx1";
		itemNumber[0].text = "+1";
		lblItemName[0].text = "超级猛冲";
		
		item[1].spriteName = "item_super_lastsputx1";
		itemNumber[1].text = "+1";
		lblItemName[1].text = "超级冲刺";
		
		item[2].spriteName = "item_super_relayx1";
		itemNumber[2].text = "+1";
		lblItemName[2].text = "超级接力";
		
		item[3].spriteName = "item_double_scorex1";
		itemNumber[3].text = "+1";
		lblItemName[3].text = "双倍得分";
		
		item[4].spriteName = "money";
		itemNumber[4].text = "+1500";
		lblItemName[4].text = "金币";
		
		item[5].spriteName = "goldx10";
		itemNumber[5].text = "+10";
		lblItemName[5].text = "红宝石";
		
		item[6].spriteName = "item_petx1";
		itemNumber[6].text = "+1";
		lblItemName[6].text = "召唤符";
		
		item[7].spriteName = "luke";
		itemNumber[7].text = string.Empty;
		lblItemName[7].text = "卢克";
		
		
		for (int i=0; i<8; i++ ) {
			btnCard[i].gameObject.SetActive(false);
			cardFace[i].SetActive(true);
		}
		
		// Each handler is removed before it is added, so opening the popup again does not attach
		// it twice and run it twice per click.
		UIEventListener.Get(btnBuy.gameObject).onClick -= OnClickBuy;
		UIEventListener.Get(btnBuy.gameObject).onClick += OnClickBuy;
		
		UIEventListener.Get(btnBuyX5.gameObject).onClick -= OnClickBuyX5;
		UIEventListener.Get(btnBuyX5.gameObject).onClick += OnClickBuyX5;
		
		UIEventListener.Get(btnClose.gameObject).onClick -= OnClickClose;
		UIEventListener.Get(btnClose.gameObject).onClick += OnClickClose;
		
		for (int i=0; i<8; i++ ) {
			UIEventListener.Get(btnCard[i].gameObject).onClick -= OnClickChooseCard;
			UIEventListener.Get(btnCard[i].gameObject).onClick += OnClickChooseCard;
		}
		
		for (int i=0; i<8; i++ ) {
			UIEventListener.Get(cardFace[i]).onClick -= OnClickChooseCardTip;
			UIEventListener.Get(cardFace[i]).onClick += OnClickChooseCardTip;
			
		}	
		
		
		
	}
	
	
	
	
	/// <summary>
	/// Buys one draw for 1000 money; with a balance below 1000 it opens a system popup with the
	/// shop action and takes nothing.
	/// </summary>
	void OnClickBuy (GameObject go) {
		finger1.gameObject.SetActive(false);
		finger2.gameObject.SetActive(false);
		
		for(int i=0; i<8; i++){
			lblItemName[i].text = string.Empty;
		}
		
		if (PlayerInfo.GetInstance().money < 1000) {
			UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_MONEY_TITLE, TextDatas.POPUP_BUY_MONEY_CONTENT,
			                        "ok_cancel", UISystemPopup.GetInstance().OnGoMoneyShop, false, 2, 0f, 0);
		} else {
			lblTip.text = "可以抽奖1次";
			
			PlayerInfo.GetInstance().money -= 1000;
			
			
			viewerMoney.RefreshValues();
			
			UIManager.GetInstance().RefreshMyMoneyAndGold();
			
			
			TDGAItem.OnPurchase("lottery_Gold300",1,300);
			
			// With both buy buttons and close disabled, nothing can interrupt the draw; CalCanBuy
			// enables them again once the draws run out.
			this.btnBuy.isEnabled = false;
			this.btnBuyX5.isEnabled = false;
			this.btnClose.isEnabled = false;
			
			locker = true;
			// Only cards still face up get the flip-to-back clip, so cards that are already
			// showing their backs are not flipped again.
			for(int i=0; i<8; i++ ){
				if(isCardStatusFace[i]){
					objCard[i].animation.clip = objCard[i].animation.GetClip("card_rotation_toBack");
					objCard[i].animation.Play();
				}
			}
			// The 0.3 s delay lets the flip-to-back clips play before the shuffle starts.
			Invoke("ShuffleForOne" ,0.3f);
		}
		
		
	}
	
	
	
	
	
	void ShuffleForOne(){
		AllCard.animation.Play();
		// 1.5 s covers the shuffle; flips are not allowed until EndShuffleForOne clears the lock.
		Invoke("EndShuffleForOne" , 1.5f);
	}
	
	
	
	
	/// <summary>
	/// Ends the one-draw shuffle: it unlocks card clicks, grants one draw and marks every card face
	/// down, which is how the cards lie after the flip and shuffle.
	/// </summary>
	void EndShuffleForOne(){
		locker = false;
		canBuy = 1;
		for(int i=0; i<8; i++ ){
			isCardStatusFace[i] = false;
	}
		
	}
	
	
	/// <summary>
	/// Five-draw version of OnClickBuy that costs 10 gold; it runs the same chain of lock, flip,
	/// 0.3 s shuffle and 1.5 s unlock, and it also saves local data right after taking the gold.
	/// </summary>
	void OnClickBuyX5 (GameObject go) {	
		
		finger1.gameObject.SetActive(false);
		finger2.gameObject.SetActive(false);
		
		for(int i=0; i<8; i++){
			lblItemName[i].text = string.Empty;
		}
		
		if (PlayerInfo.GetInstance().gold < 10) {
			UISystemPopup.GetInstance().sendBuyNotEnoughGold(10);
			
			UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_GOLD_TITLE, TextDatas.POPUP_BUY_GOLD_CONTENT,
			                        "ok_cancel", UISystemPopup.GetInstance().sendBuyMoney, false, 3, 0f, 0);
		} else {
			lblTip.text = "还可以抽奖5次";
			
			PlayerInfo.GetInstance().gold -= 10;
			viewerGold.RefreshValues();
			UIManager.GetInstance().RefreshMyMoneyAndGold();
			PlayerInfo.GetInstance().SaveLocalDatas();
			
			TDGAItem.OnPurchase("lottery_Red3",1,3);
			
			this.btnBuy.isEnabled = false;
			this.btnBuyX5.isEnabled = false;
			this.btnClose.isEnabled = false;
			
			locker = true;
			for(int i=0; i<8; i++ ){
				if(isCardStatusFace[i]){
					objCard[i].animation.clip = objCard[i].animation.GetClip("card_rotation_toBack");
					objCard[i].animation.Play();
				}
			}
			Invoke("ShuffleForFive" ,0.3f);
		}
		
		
	}
	
	
	
	
	
	void ShuffleForFive(){
		AllCard.animation.Play();
		Invoke("EndShuffleForFive" , 1.5f);
	}
	
	
	
	
	/// <summary>
	/// Same as EndShuffleForOne, except that it leaves five draws.
	/// </summary>
	void EndShuffleForFive(){
		locker = false;
		canBuy = 5;
		for(int i=0; i<8; i++ ){
			isCardStatusFace[i] = false;
	}
		
	}
	
	
	
	
	/// <summary>
	/// A click on a card face while unlocked, with no draws left and buying enabled, shows the
	/// animated finger hint for 1.6 s; fingerLocker ignores repeat clicks until the hint hides.
	/// </summary>
	void OnClickChooseCardTip (GameObject go) {
		if (!locker) {
			if (canBuy == 0) {
				if (btnBuy.isEnabled && fingerLocker == false) {
					fingerLocker = true;
					
					finger1.Stop ();
					finger2.Stop ();
					
					finger1.gameObject.SetActive(true);
					finger2.gameObject.SetActive(true);
					
					finger1.Play (1.6f);
					finger2.Play (1.6f);
					
					Invoke ("fingerDisappear", 1.6f);
				}
			}
		}
	}
	
	
	
	
	/// <summary>
	/// If unlocked, with draws left and the card not already animating, it spends one draw, rolls
	/// and grants a prize, writes the prize onto that card and flips the card face up.
	/// </summary>
	void OnClickChooseCard (GameObject go) {
		
		if (!locker) {
			
			
			// The clicked button sits under the card object, and that object's animation and name
			// identify the card.
			GameObject parentObj = go.transform.parent.gameObject;
			
			if(canBuy > 0 && !(parentObj.animation.isPlaying)){
				canBuy--;
				lblTip.text = string.Format ("还可以抽奖{0}次", canBuy);
				
				if (canBuy == 0) {
					lblTip.text = string.Empty;
				}
				
				// After the last draw the buy and close buttons return after 1.8 s, which leaves
				// time for the flip and for the name that shows 1.2 s later.
				if (canBuy <= 0) {
					Invoke ("CalCanBuy", 1.8f);
				}
				
				string tmpDesImg = String.Empty;
				string tmpDesNumber = String.Empty;
				string tmpDesItemName = String.Empty;
				
				
				// With float arguments Random.Range includes both ends, so the roll lies in 0 to
				// 100 and the last band uses <= 100. Each band's width is its chance: 4 to 15
				// gives about 11%, and 17.98 to 18 only about 0.02%, so a roll of 17.99 lands in
				// the CHAR5 band.
				float totalProbability = UnityEngine.Random.Range(0.0f,100.0f);
				
				// In the 0 to 4 band it tries to give a pet, and locker stays set until ShowPet
				// opens the pet detail 1.6 s later, so no other card can flip meanwhile; if no pet
				// can be given, 2500 money is paid instead.
				if (totalProbability >= 0 && totalProbability < 4) {
					if (GetRandomPet()) {
						tmpDesImg = "item_petx1";
						tmpDesNumber = "+1";
						tmpDesItemName = "召唤符";
						locker = true;
					}else{
						tmpDesImg = "moneyX2500";
						tmpDesNumber = "+2500";
						tmpDesItemName = "金币";
						
						PlayerInfo.GetInstance().money += 2500; 
						viewerMoney.RefreshValues();
						UIManager.GetInstance().RefreshMyMoneyAndGold();
						PlayerInfo.GetInstance().SaveLocalDatas();
					}
					
				}else if(totalProbability >= 4 && totalProbability < 15 ){
					tmpDesImg = "item_relayx1";
					tmpDesNumber = "+1";
					tmpDesItemName = "接力跑";
					PlayerInfo.GetInstance().BuyItem(3,1,0,0);
				}else if(totalProbability >= 15 && totalProbability < 17.98f){
					tmpDesImg = "goldx10";
					tmpDesNumber = "+10";
					tmpDesItemName = "红宝石";
					
					PlayerInfo.GetInstance().gold += 10;
					
					viewerGold.RefreshValues();
					UIManager.GetInstance().RefreshMyMoneyAndGold();
					UIManager.GetInstance().RefreshMainMenu();
					PlayerInfo.GetInstance().SaveLocalDatas();
				}else if(totalProbability < 18  && totalProbability >= 17.98f){
					string str;
					// CHAR5 is added to both the unlock table and the level table only if
					// unlockCharsDic does not already hold it; otherwise the prize becomes 75000
					// money.
					if(!PlayerInfo.GetInstance().unlockCharsDic.TryGetValue("CHAR5", out str)) {
						tmpDesImg = "luke";
						tmpDesNumber = string.Empty;
						tmpDesItemName = "卢克";
						PlayerInfo.GetInstance().unlockCharsDic.Add("CHAR5", "Y");
						PlayerInfo.GetInstance().characterLevels.Add("CHAR5", 0);
						
						
					}else{
						tmpDesImg = "moneyX75000";
						tmpDesNumber = "+75000";
						tmpDesItemName = "金币";
						PlayerInfo.GetInstance().money += 75000; 
						viewerMoney.RefreshValues();
						UIManager.GetInstance().RefreshMyMoneyAndGold();
						PlayerInfo.GetInstance().SaveLocalDatas();
					}
					
				}else if(totalProbability >= 18.0 && totalProbability < 36){
					tmpDesImg = "money";
					tmpDesNumber = "+600";
					tmpDesItemName = "金币";
					PlayerInfo.GetInstance().money += 600; 
					viewerMoney.RefreshValues();
					UIManager.GetInstance().RefreshMyMoneyAndGold();
					PlayerInfo.GetInstance().SaveLocalDatas();
				}else if(totalProbability >= 36 && totalProbability < 41){
					tmpDesImg = "money";
					tmpDesNumber = "+1500";
					tmpDesItemName = "金币";
					
					PlayerInfo.GetInstance().money += 1500; 
					viewerMoney.RefreshValues();
					UIManager.GetInstance().RefreshMyMoneyAndGold();
					PlayerInfo.GetInstance().SaveLocalDatas();
				}else if(totalProbability >= 41 && totalProbability < 53){
					tmpDesImg = "item_sheildx1";
					tmpDesNumber = "+1";
					tmpDesItemName = "屏障";
					PlayerInfo.GetInstance().BuyItem(1,1,0,0);
				}else if(totalProbability >= 53 && totalProbability < 69){
					tmpDesImg = "item_lastsputx2";
					tmpDesNumber = "+2";
					tmpDesItemName = "最后冲刺";
					PlayerInfo.GetInstance().BuyItem(2,2,0,0);
				}else if(totalProbability >= 69 && totalProbability < 82){
					tmpDesImg = "item_dashx3";
					tmpDesNumber = "+3";
					tmpDesItemName = "开始猛冲";
					PlayerInfo.GetInstance().BuyItem(0,3,0,0);
				}else if(totalProbability >= 82 && totalProbability < 88){
					tmpDesImg = "item_super_dashx1";
					tmpDesNumber = "+1";
					tmpDesItemName = "超级猛冲";
					
					// Each of the four potion bands sets its own reserveluckyPotion key and then
					// makes the same BuyLockyPotionItemRhino(1, false) call.
					PlayerInfo.GetInstance().reserveluckyPotion = "LP001";
					PlayerInfo.GetInstance().BuyLockyPotionItemRhino(1, false);
				}else if(totalProbability >= 88 && totalProbability < 93){
					tmpDesImg = "item_super_lastsputx1";
					tmpDesNumber = "+1";
					tmpDesItemName = "超级冲刺";
					
					PlayerInfo.GetInstance().reserveluckyPotion = "LP012";
					PlayerInfo.GetInstance().BuyLockyPotionItemRhino(1, false);
				}else if(totalProbability >= 93 && totalProbability < 96){
					tmpDesImg = "item_super_relayx1";
					tmpDesNumber = "+1";
					tmpDesItemName = "超级接力";
					
					PlayerInfo.GetInstance().reserveluckyPotion = "LP021";
					PlayerInfo.GetInstance().BuyLockyPotionItemRhino(1, false);
				}else if(totalProbability >= 96 && totalProbability <= 100){
					tmpDesImg = "item_double_scorex1";
					tmpDesNumber = "+1";
					tmpDesItemName = "双倍得分";
					
					PlayerInfo.GetInstance().reserveluckyPotion = "DoubleScore";
					PlayerInfo.GetInstance().BuyLockyPotionItemRhino(1, false);
				}
				
				// GameObject.ToString gives the name followed by the type in parentheses, so card1
				// to card8 map to indexes 0 to 7; any other name falls to default, which leaves
				// the face data unchanged while the flip still plays.
				switch(parentObj.ToString()){
				case "card1 (UnityEngine.GameObject)":
					isCardStatusFace[0] = true;
					item[0].spriteName = tmpDesImg;
					itemNumber[0].text = tmpDesNumber;
					StartCoroutine(setLblItemName(0, tmpDesItemName));
					break;
					
				case "card2 (UnityEngine.GameObject)":
					isCardStatusFace[1] = true;
					item[1].spriteName = tmpDesImg;
					itemNumber[1].text = tmpDesNumber;
					StartCoroutine(setLblItemName(1, tmpDesItemName));
					break;
					
				case "card3 (UnityEngine.GameObject)":
					isCardStatusFace[2] = true;
					item[2].spriteName = tmpDesImg;
					itemNumber[2].text = tmpDesNumber;
					StartCoroutine(setLblItemName(2, tmpDesItemName));
					break;
					
				case "card4 (UnityEngine.GameObject)":
					isCardStatusFace[3] = true;
					item[3].spriteName = tmpDesImg;
					itemNumber[3].text = tmpDesNumber;
					StartCoroutine(setLblItemName(3, tmpDesItemName));
					break;
					
				case "card5 (UnityEngine.GameObject)":
					isCardStatusFace[4] = true;
					item[4].spriteName = tmpDesImg;
					itemNumber[4].text = tmpDesNumber;
					
					StartCoroutine(setLblItemName(4, tmpDesItemName));
					break;
					
				case "card6 (UnityEngine.GameObject)":
					isCardStatusFace[5] = true;
					item[5].spriteName = tmpDesImg;
					itemNumber[5].text = tmpDesNumber;
					
					StartCoroutine(setLblItemName(5, tmpDesItemName));
					break;
					
				case "card7 (UnityEngine.GameObject)":
					isCardStatusFace[6] = true;
					item[6].spriteName = tmpDesImg;
					itemNumber[6].text = tmpDesNumber;
					
					StartCoroutine(setLblItemName(6, tmpDesItemName));
					break;
					
				case "card8 (UnityEngine.GameObject)":
					isCardStatusFace[7] = true;
					item[7].spriteName = tmpDesImg;
					itemNumber[7].text = tmpDesNumber;
					StartCoroutine(setLblItemName(7, tmpDesItemName));
					break;
					
				default:
					break;
				}
				
				parentObj.animation.clip = parentObj.animation.GetClip("card_rotation_toFace");
				parentObj.animation.Play();
			}
			
			 
			
			// Right after the last draw btnBuy is still disabled, so the hint appears only on
			// clicks that come after CalCanBuy has enabled it again.
			if (canBuy == 0) {
				if (btnBuy.isEnabled && fingerLocker == false) {
					fingerLocker = true;
					
					finger1.Stop ();
					finger2.Stop ();
					
					finger1.gameObject.SetActive(true);
					finger2.gameObject.SetActive(true);
					finger1.Play (1.6f);
					finger2.Play (1.6f);
					
					Invoke ("fingerDisappear", 1.6f);
				}
			}
			
		}
		
	}
	
	
	
	
	
	/// <summary>
	/// Hides the finger hint and frees fingerLocker for the next hint.
	/// </summary>
	void fingerDisappear(){
		
		finger1.gameObject.SetActive(false);
		finger2.gameObject.SetActive(false);
		
		fingerLocker = false;
		
	}
	
	/// <summary>
	/// Waits 1.2 s so the name appears as the card finishes turning, then plays the special-prize
	/// sound if the name is one of the six listed.
	/// </summary>
	IEnumerator setLblItemName(int i,string lblName) {
		yield return new WaitForSeconds(1.2f);
		lblItemName[i].text = lblName;
		
		if(lblName == "双倍得分" || lblName == "超级接力" || lblName == "超级冲刺" || lblName == "超级猛冲" ||
			lblName == "红宝石" || lblName == "召唤符"){
			SoundManager.GetInstance().lotteryGet_superItem.PlaySound();
		}
		
		
	}
	
	
	
	
	/// <summary>
	/// Enables purchase and closing again once all draws are spent.
	/// </summary>
	void CalCanBuy(){
		btnBuy.isEnabled = true;
		btnBuyX5.isEnabled = true;
		btnClose.isEnabled = true;
	}
	
	
	
	void OnClickClose (GameObject go) {
		Close();
	}
	
	
	/// <summary>
	/// Clears the prize names and, unless the popup is locked or close is disabled mid-draw, flips
	/// face-up cards back and hides the popup 0.3 s later in DLClose; locker stays set after
	/// closing until Open resets it.
	/// </summary>
	public void Close () {
		
		finger1.gameObject.SetActive(false);
		finger2.gameObject.SetActive(false);
		
		for(int i=0; i<8; i++){
			lblItemName[i].text = string.Empty;
		}
		
		if(!locker){
			if (btnClose.isEnabled) {
				locker = true;
				for(int i=0; i<8; i++ ){
					if(isCardStatusFace[i]){
						objCard[i].animation.clip = objCard[i].animation.GetClip("card_rotation_toBack");
						objCard[i].animation.Play();
					}
				}
				Invoke("DLClose" , 0.3f);
			}
		}
		
	}
	
	
	
	
	/// <summary>
	/// Marks every card face down to match the flipped cards, hides the popup and refreshes the
	/// money display and the shop item slot.
	/// </summary>
	void DLClose(){
		for(int i=0; i<8; i++ ){
			isCardStatusFace[i] = false;
		}
		
		this.gameObject.SetActive(false);
		
		UIManager.GetInstance().RefreshMyMoneyAndGold();
		UINewShopItemSlot.GetInstance().RefreshItemNumberAndCheckBox(true);
	}
	
	
	
	
	
	
	/// <summary>
	/// Picks a pet the player has not unlocked: an integer roll of 0 to 99 tries the strPetList[3]
	/// ids first when it is 70 or less (71 of 100 values) and the strPetList[2] ids otherwise, and
	/// falls back to the other list if the first is empty. Returns true only when the purchase call
	/// succeeds, and ShowPet then reveals the pet; with both lists empty it returns false.
	/// </summary>
	bool GetRandomPet(){
		
		int petRandomValue = UnityEngine.Random.Range(0,100);
		bool isGot = false;
		
		
		List<string> lstRare = new List<string>();
		// Each strPetList entry is a '|'-separated string of ids, and ids the player already has
		// are filtered out.
		string[] rarePetIds = ShopDatas.GetInstance().strPetList[3].Split('|');
		for (int i = 0; i < rarePetIds.Length; i++) {
			if(!PlayerInfo.GetInstance().IsPetUnlock(rarePetIds[i])) {
				lstRare.Add(rarePetIds[i]);
			}
		}
		
		
		List<string> lstNormal = new List<string>();
		string[] normalPetIds = ShopDatas.GetInstance().strPetList[2].Split('|');
		for (int i = 0; i < normalPetIds.Length; i++) {
			if(!PlayerInfo.GetInstance().IsPetUnlock(normalPetIds[i])) {
				lstNormal.Add(normalPetIds[i]);
			}
		}
		
		if(petRandomValue <= 70){
			int randIndex = 0;
			
			if(lstRare.Count > 0){
				
				randIndex = UnityEngine.Random.Range( 0, lstRare.Count );
				string selectPetId = lstRare[randIndex];
				isGot = PlayerInfo.GetInstance().BuyNormalPet(selectPetId, 0);
				if(isGot){
					
					string[] tmpPetIds = {selectPetId};
					
					StartCoroutine(ShowPet(tmpPetIds));
					
					UIManager.GetInstance().popupChangePet.RefreshMyMoneyAndGold();
					UIManager.GetInstance().RefreshAllInformations(true);
					PlayerInfo.GetInstance().SaveLocalDatas();
					
					return true;
					
				}else{
					UnityEngine.Debug.Log("BUG!!! can't buy normal pet!!");
					return false;
				}
				
			}else if(lstNormal.Count > 0){
				randIndex = UnityEngine.Random.Range( 0, lstNormal.Count );
				string selectPetId = lstNormal[randIndex];
				isGot = PlayerInfo.GetInstance().BuyRarePet(selectPetId, 0);
				if(isGot){
					
					string[] tmpPetIds = {selectPetId};
					
					StartCoroutine(ShowPet(tmpPetIds));
					
					UIManager.GetInstance().popupChangePet.RefreshMyMoneyAndGold();
					UIManager.GetInstance().RefreshAllInformations(true);
					PlayerInfo.GetInstance().SaveLocalDatas();
					
					return true;
					
				}else{
					UnityEngine.Debug.Log("BUG!!! can't buy rare pet!!");
					return false;
				}
			}else{
				return false;
			}
			
			
		}else{
			int randIndex = 0;
			
			if(lstNormal.Count > 0){
				randIndex = UnityEngine.Random.Range( 0, lstNormal.Count );
				string selectPetId = lstNormal[randIndex];
				isGot = PlayerInfo.GetInstance().BuyRarePet(selectPetId, 0);
				if(isGot){
					
					string[] tmpPetIds = {selectPetId};
					
					StartCoroutine(ShowPet(tmpPetIds));
					
					UIManager.GetInstance().popupChangePet.RefreshMyMoneyAndGold();
					UIManager.GetInstance().RefreshAllInformations(true);
					PlayerInfo.GetInstance().SaveLocalDatas();
					
					return true;
					
				}else{
					UnityEngine.Debug.Log("BUG!!! can't buy rare pet!!");
					return false;
				}
				
			}else if(lstRare.Count > 0){
				randIndex = UnityEngine.Random.Range( 0, lstRare.Count );
				string selectPetId = lstRare[randIndex];
				isGot = PlayerInfo.GetInstance().BuyNormalPet(selectPetId, 0);
				if(isGot){
					
					string[] tmpPetIds = {selectPetId};
					
					StartCoroutine(ShowPet(tmpPetIds));
					
					UIManager.GetInstance().popupChangePet.RefreshMyMoneyAndGold();
					UIManager.GetInstance().RefreshAllInformations(true);
					PlayerInfo.GetInstance().SaveLocalDatas();
					
					return true;
					
				}else{
					UnityEngine.Debug.Log("BUG!!! can't buy normal pet!!");
					return false;
				}
			}else{
				return false;
			}
			
		}
		
	}

	/// <summary>
	/// Waits 1.6 s for the card flip, then releases the lock set when the pet was won and opens the
	/// detail view for that pet.
	/// </summary>
	IEnumerator ShowPet(string[] tmpPetIds) {
		yield return new WaitForSeconds(1.6f);
		locker = false;
		popupChangePet.isBestPetSummon = false;
		UIManager.GetInstance().popupChangePet.OpenDetail(tmpPetIds,true);
	}
	
	
}
