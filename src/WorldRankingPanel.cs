using UnityEngine;
using LitJson;
using System.Collections.Generic;

public class WorldRankingPanel : MonoBehaviour {
	public List<UISprite> lblRank123; //rank 1 ~ 3
	public List<UILabel> lblRank456; //rank 4 ~ 6
	public List<UILabel> lblPlayerName; //6명 닉네임
	public List<UILabel> lblPlayerScore; //6명 점수

	public List<UIButton> btnPlayer; //6명의 요약 타로카드 정보 버튼
	public List<UIButton> btnChangeNick; //내 닉네임 수정 버튼(내 칸에만 생길것, 내 닉네임 옆에 작게 버튼)
	public List<UISprite> btnSprite;	//영웅,파트너 이미지 해당
	
	public List<UISprite> bgPlayer;	//컬러배경 on,off
	
	public UIWRPreviewPanel wrPreviewPanel;
	public UIInputNick inputNick;
	
	public GameObject netLoadingPanel;
	public GameObject[] LastPanel;
	
	public UIPanel WorldRankingUI;
	
	public int myRankPos; //6명 의 순위에서 내 순위의 칸에 타로카드버튼을 보여줌
	
	public GameObject WorldRankingUIObj;
	
	JsonData rankjd;
	
	//내 닉네임 오른쪽에 변경버튼이 위치하기 위한 '내닉네임 x위치'값
	private float nick_x = 115.5285f;

	void Start () {
	
	}
	
	//화면에 내용 보여지기전 or 다른곳으로 이동했다가 다시 돌아왔을 때, 화면을 깨끗히 정리하기 위해서
	private void ClearRows() {
		lblRank123[0].gameObject.SetActive(false);
		lblRank123[1].gameObject.SetActive(false);
		lblRank123[2].gameObject.SetActive(false);
		lblRank456[0].text = string.Empty;
		lblRank456[1].text = string.Empty;
		lblRank456[2].text = string.Empty;
		
		// Every loop here assumes all lists and LastPanel hold at least six elements.
		for (int i = 0; i < 6; i++) {
			lblPlayerName[i].text = string.Empty;
		}
		for (int i = 0; i < 6; i++) {
			lblPlayerScore[i].text = string.Empty;
		}
		for (int i = 0; i < 6; i++) {
			bgPlayer[i].spriteName = "bg_ranking_list02";
			bgPlayer[i].gameObject.SetActive(false);
		}
		for (int i = 0; i < 6; i++) {
			btnSprite[i].spriteName = "ranking_btn_c1";
			btnSprite[i].gameObject.transform.localScale = new Vector3(73f, 72f, 1f);
			btnPlayer[i].gameObject.SetActive(false);
		}
		for (int i = 0; i < 6; i++) {
			btnChangeNick[i].gameObject.SetActive(false);
		}
		for (int i = 0; i < 6; i++) {
			LastPanel[i].SetActive(false);
		}
	}
	
	//닉네임을 저장한 다음에 나의 닉네임을 변경해준 후였으면 변경된 닉네임이 표시되지않으므로 원한다면 이 메서드를 사용하여 닉네임표시를 동기화시키는데 사용됨.
	public void SetOneselfName()
	{
		// myRankPos must already be set by SetInfo; it indexes the six row lists.
		lblPlayerName[myRankPos].text = PlayerPrefs.GetString("UsingPlayerNick");
		if(lblPlayerName[myRankPos].text == string.Empty)
			lblPlayerName[myRankPos].text = "Player";
		
		float BtnY = btnChangeNick[myRankPos].gameObject.transform.localPosition.y;
		float BtnZ = btnChangeNick[myRankPos].gameObject.transform.localPosition.z;
		Debug.Log("nick's length=" + lblPlayerName[myRankPos].relativeSize.x );
		//내 닉네임길이에 따라서 버튼의 위치를 변경해줌 (버튼은 닉네임의 sideBySide)
		btnChangeNick[myRankPos].gameObject.transform.localPosition = new Vector3(nick_x + lblPlayerName[myRankPos].relativeSize.x * 30f + 10f, BtnY, BtnZ);
	}
	
	//받아온 데이터를 UI에 반영
	public void SetInfo(string data) {
		// ClearRows clears every row first, so nothing from an earlier, longer list stays visible.
		ClearRows();
		Debug.Log("````````````````````````````` == " + data);
		
		JsonData jd = JsonMapper.ToObject(data);
		// Throws if "result" is missing; only "1" fills the rows.
		string result = jd["result"].ToString();//작업 결과 ('1' 정상처리)
		Debug.Log("`````````````````````````````");
		if(result == "1") {
			JsonData resultData = jd["data"];
			rankjd = resultData["rank"];
			// With five or fewer entries only count rows are filled; the rest stay as ClearRows left
			// them, empty and hidden. Zero entries leaves myRankPos at 0 and shows no row.
			if(rankjd.Count <= 5) {
				int count = rankjd.Count;
				for(int i = 0; i < count; i++)
					LastPanel[i].SetActive(true);
				
				//UI중에서 배치방법이 조금 달라서 rank.1,rank.2,rank.3,rank.4,rank.5 6개 라벨에 일일이 쓰지않고,
				//3개의 라벨에만 등수를 쓰고 4와5는 각각의 라벨에 별도로 쓰도록 하였음.
				for(int i = 0; i < count; i++) {
					if(i <= 2)
						lblRank123[i].gameObject.SetActive(true);
					if(i == 3)
						lblRank456[0].text = "4";
					if(i == 4)
						lblRank456[1].text = "5";
				}
				//닉네임칸에 문자 할당
				for(int i = 0; i < count; i++) {
					Debug.Log("rankjd name == " + rankjd[i]["nick"].ToString());
					if(rankjd[i]["nick"].ToString() == string.Empty)
						lblPlayerName[i].text = "Player";
					else
						lblPlayerName[i].text = rankjd[i]["nick"].ToString();
				}
				//점수칸에 문자 할당
				for(int i = 0; i < count; i++) {
					int tmpScore = 0;
					// A score that does not parse shows as 0 and does not throw.
					int.TryParse(rankjd[i]["score"].ToString(), out tmpScore);
					lblPlayerScore[i].text = UIManager.GetCommaScore(tmpScore);
				}
				//내 순위선정(전체 딕셔너리를 훑으며 UID의 유무에 따라 결정함)
				myRankPos = 0;
				for(int i = 0; i < count; i++) {
					// When the uid occurs more than once, the last match wins.
					if(NewEvent.GetInstance().uid == rankjd[i]["duid"].ToString()) {
						myRankPos = i;
					}
				}
				
				for(int i = 0; i < count; i++) {
					if(i == myRankPos) {
						btnChangeNick[i].gameObject.SetActive(true);
						
						//이벤트리스트네 new로 인해 불필요한 추가가 되는것을 방지하기 위해 한번 연결을 끊어주고 연결 다시함.
						UIEventListener.Get(btnChangeNick[i].gameObject).onClick -= OnSelectBtnChangeNick;
						UIEventListener.Get(btnChangeNick[i].gameObject).onClick += OnSelectBtnChangeNick;
						
						bgPlayer[i].spriteName = "bg_ranking_list01";
						
						float BtnY = btnChangeNick[i].gameObject.transform.localPosition.y;
						float BtnZ = btnChangeNick[i].gameObject.transform.localPosition.z;
						Debug.Log("nick's length=" + lblPlayerName[i].relativeSize.x );
						//내 닉네임길이에 따라서 버튼의 위치를 변경해줌 (버튼은 닉네임의 sideBySide)
						btnChangeNick[i].gameObject.transform.localPosition = new Vector3(nick_x + lblPlayerName[i].relativeSize.x * 30f + 10f, BtnY, BtnZ);
					}
					else {
						bgPlayer[i].spriteName = "bg_ranking_list02";
						btnChangeNick[i].gameObject.SetActive(false);
					}
					bgPlayer[i].gameObject.SetActive(true);
				}
				//이미지 버튼 할당
				for(int i = 0; i < count; i++) {
					string rideId = rankjd[i]["ridid"].ToString();
					// The image suffix is whatever follows the first four characters of the id.
					// Ids of four characters or fewer fall back to the chrid check, then to the
					// default image.
					if(rideId.Length > 4) {
						string evStr = string.Empty;
						if(rankjd[i]["ridev"].ToString() == "1")
							evStr = "_e";
						string imgN = string.Format("ranking_btn_p{0}{1}", rideId.Substring(4), evStr);
						btnSprite[i].spriteName = imgN;
					}
					else {
						string charId = rankjd[i]["chrid"].ToString();
						if(charId.Length > 4) {
							string imgN = string.Format("ranking_btn_c{0}", charId.Substring(4));
							btnSprite[i].spriteName = imgN;
						}
						else {
							//세팅된게 없을 경우
							btnSprite[i].spriteName = "ranking_btn_c1";
						}
					}
					
					// The scale is reset because a sprite change can alter it, and the row size
					// must stay constant.
					btnSprite[i].gameObject.transform.localScale = new Vector3(73f, 72f, 1f);
					btnPlayer[i].gameObject.SetActive(true);
				}
				//인원 수 만큼 버튼에 이벤트핸들러 할당
				for(int i = 0; i < count; i++) {
					// Same remove-then-add pattern, so refreshing the screen never doubles the
					// preview opening.
					UIEventListener.Get(btnPlayer[i].gameObject).onClick -= OnSelectBtnPlayer;
					UIEventListener.Get(btnPlayer[i].gameObject).onClick += OnSelectBtnPlayer;
				}
				
				//인원수에 따른 패널 클립 값과 위치 조정
				Vector4 tmpCR = WorldRankingUI.clipRange;
				// These clip and position values match the five-row layout; the other branch uses
				// its own pair for six rows.
				WorldRankingUI.clipRange = new Vector4(tmpCR.x, -11.2f, tmpCR.z, tmpCR.w);
				
				Vector3 tempV = WorldRankingUIObj.transform.localPosition;
				WorldRankingUIObj.transform.localPosition = new Vector3(tempV.x, -157f, tempV.z);
			}
			else {
				int maxCount = rankjd.Count;
				if(maxCount >= 6)
					maxCount = 6;
				for(int i = 0; i < maxCount; i++)
						LastPanel[i].SetActive(true);
				
				lblRank123[0].gameObject.SetActive(true);
				lblRank123[1].gameObject.SetActive(true);
				lblRank123[2].gameObject.SetActive(true);
				lblRank456[0].text = "4";
				lblRank456[1].text = "5";
				// Only the sixth row gets its rank from the data; rows 1 to 5 are fixed, so this
				// branch treats entry 5 as the user's own rank.
				lblRank456[2].text = rankjd[5]["rank"].ToString();
				//닉네임칸에 문자 할당
				for(int i = 0; i < 6; i++) {
					if(rankjd[i]["nick"].ToString() == string.Empty)
						lblPlayerName[i].text = "Player";
					else
						lblPlayerName[i].text = rankjd[i]["nick"].ToString();
				} 
				//점수칸에 문자 할당
				for(int i = 0; i < 6; i++) {
					int tmpScore = 0;
					int.TryParse(rankjd[i]["score"].ToString(), out tmpScore);
					lblPlayerScore[i].text = UIManager.GetCommaScore(tmpScore);
				}
				//내 순위선정
				myRankPos = 0;
				for(int i = 0; i < 6; i++) {
					if(NewEvent.GetInstance().uid == rankjd[i]["duid"].ToString()) {
						myRankPos = i;
					}
				}
				
				for(int i = 0; i < 6; i++) {
					if(i == myRankPos) {
						bgPlayer[i].spriteName = "bg_ranking_list01";
						float BtnY = btnChangeNick[i].gameObject.transform.localPosition.y;
						float BtnZ = btnChangeNick[i].gameObject.transform.localPosition.z;
						//이벤트리스트네 new로 인해 불필요한 추가가 되는것을 방지하기 위해 한번 연결을 끊어주고 연결 다시함.
						UIEventListener.Get(btnChangeNick[i].gameObject).onClick -= OnSelectBtnChangeNick;
						UIEventListener.Get(btnChangeNick[i].gameObject).onClick += OnSelectBtnChangeNick;
						
						Debug.Log("nick's length=" + lblPlayerName[i].relativeSize.x );
						//내 닉네임길이에 따라서 버튼의 위치를 변경해줌 (버튼은 닉네임의 sideBySide)
						btnChangeNick[i].gameObject.transform.localPosition = new Vector3(nick_x + lblPlayerName[i].relativeSize.x * 30f + 10f,BtnY, BtnZ);
						btnChangeNick[i].gameObject.SetActive(true);
					}
					else {
						bgPlayer[i].spriteName = "bg_ranking_list02";
						btnChangeNick[i].gameObject.SetActive(false);
					}
					bgPlayer[i].gameObject.SetActive(true);
				}
				//이미지 버튼 할당
				for(int i = 0; i < 6; i++) {
					string rideId = rankjd[i]["ridid"].ToString();
					if(rideId.Length > 4) {
						string evStr = string.Empty;
						if(rankjd[i]["ridev"].ToString() == "1")
							evStr = "_e";
						string imgN = string.Format("ranking_btn_p{0}{1}", rideId.Substring(4), evStr);
						btnSprite[i].spriteName = imgN;
					}
					else {
						string charId = rankjd[i]["chrid"].ToString();
						if(charId.Length > 4) {
							string imgN = string.Format("ranking_btn_c{0}", charId.Substring(4));
							btnSprite[i].spriteName = imgN;
						}
						else {
							//세팅된게 없을 경우
							btnSprite[i].spriteName = "ranking_btn_c1";
						}
					}
					
					btnSprite[i].gameObject.transform.localScale = new Vector3(73f, 72f, 1f);
					btnPlayer[i].gameObject.SetActive(true);
				}
				//인원 수 만큼 버튼에 이벤트핸들러 할당
				for(int i = 0; i < 6; i++) {
					UIEventListener.Get(btnPlayer[i].gameObject).onClick -= OnSelectBtnPlayer;
					UIEventListener.Get(btnPlayer[i].gameObject).onClick += OnSelectBtnPlayer;
				}
				
				//인원수에 따른 패널 클립 값과 위치 조정
				Vector4 tmpCR = WorldRankingUI.clipRange;
				WorldRankingUI.clipRange = new Vector4(tmpCR.x, -175f, tmpCR.z, tmpCR.w);
				
				Vector3 tempV = WorldRankingUIObj.transform.localPosition;
				WorldRankingUIObj.transform.localPosition = new Vector3(tempV.x, 6.6f, tempV.z);
			}
		}
		// The loading panel is hidden even when result is not "1", so the screen never stays
		// blocked. The rows are then left empty from ClearRows.
		netLoadingPanel.SetActive(false);
	}
	
	//버튼 선택될 때마다
	private void OnSelectBtnPlayer(GameObject go) {
		// The tapped button must sit exactly two levels below its row panel, which is the object
		// whose name gets matched.
		GameObject goParent = go.transform.parent.parent.gameObject;
		for(int i = 0; i < rankjd.Count; i++) {
			// The match is on the parent's ToString text, so the panels must stay named
			// myWRPanel1, myWRPanel2 and so on; a rename means the tap opens nothing. Slot i is
			// tied to panel i+1.
			if(goParent.ToString() == string.Format("myWRPanel{0} (UnityEngine.GameObject)", i+1)) {
				// Slot order is the order that wrPreviewPanel.Open expects.
				List<string> wrInfo = new List<string>() { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty};
				wrInfo[0] = rankjd[i]["chrid"].ToString();
				wrInfo[1] = rankjd[i]["ridid"].ToString();
				wrInfo[2] = rankjd[i]["pt1id"].ToString();
				wrInfo[3] = rankjd[i]["chrlv"].ToString();
				wrInfo[4] = rankjd[i]["ridlv"].ToString();
				wrInfo[5] = rankjd[i]["ridev"].ToString();
				wrInfo[6] = rankjd[i]["pt2id"].ToString();
				wrInfo[7] = rankjd[i]["rune"].ToString();

				wrPreviewPanel.Open(lblPlayerName[i].text, wrInfo, rankjd[i]["score"].ToString(), rankjd[i]["dist"].ToString());
			}
		}
	}
	
	//내닉네임 수정버튼 클릭시 수정창 오픈
	private void OnSelectBtnChangeNick(GameObject go) {
		inputNick.Open();
	}
}
