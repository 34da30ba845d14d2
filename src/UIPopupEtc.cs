/*
 * Options-and-records popup: on opening it closes other popups, subscribes each checkbox and
 * button handler once, and sets the view from stored settings and player records. The category
 * checkboxes switch between the options panel and the records panel. The sound, music and
 * performance checkboxes write straight to Options when clicked.
 */
using UnityEngine;
public class UIPopupEtc : UIPopupBase {
	
	public UICheckbox cbxCateOptions;
	public UICheckbox cbxCateRecords;
	
	public UIButton btnEvent;
	
	public UIButton btnOpenCredit;
	
	public UIPopupCredit popupCredit;
	
	public UICheckbox cbxOptionSound;
	public UICheckbox cbxOptionMusic;
	
	public UICheckbox cbxOptionPerformanceLevel;
	
	public UILabel lblSystemInfo;
	
	public GameObject pnlCateOptions;
	public GameObject pnlCateRecords;
	
	public UILabel lblScore;
	public UILabel lblScoreSub;
	public UILabel lblDistance;
	public UILabel lblPlayCount;
	public UILabel lblGetMoney;
	
	private string _systemInfo;
	
	/// <summary>
	/// CloseAllPopups runs first, so this is the only popup shown; each handler is removed before
	/// it is added, so repeated opens do not subscribe it twice.
	/// </summary>
	public void Open() {
		UIManager.GetInstance().CloseAllPopups();
		
		base.Open();
		this.gameObject.SetActive(true);
		
		UIEventListener.Get(cbxCateOptions.gameObject).onClick -= OnClickCateOptions;
		UIEventListener.Get(cbxCateOptions.gameObject).onClick += OnClickCateOptions;
		
		UIEventListener.Get(cbxCateRecords.gameObject).onClick -= OnClickCateRecords;
		UIEventListener.Get(cbxCateRecords.gameObject).onClick += OnClickCateRecords;
		
		UIEventListener.Get(cbxOptionSound.gameObject).onClick -= OnClickSound;
		UIEventListener.Get(cbxOptionSound.gameObject).onClick += OnClickSound;
		
		UIEventListener.Get(cbxOptionMusic.gameObject).onClick -= OnClickMusic;
		UIEventListener.Get(cbxOptionMusic.gameObject).onClick += OnClickMusic;
		
		UIEventListener.Get(cbxOptionPerformanceLevel.gameObject).onClick -= OnClickPerformanceLevel;
		UIEventListener.Get(cbxOptionPerformanceLevel.gameObject).onClick += OnClickPerformanceLevel;
		
		UIEventListener.Get(btnEvent.gameObject).onClick -= OnClickEvent;
		UIEventListener.Get(btnEvent.gameObject).onClick += OnClickEvent;
		
		UIEventListener.Get(btnOpenCredit.gameObject).onClick -= OnClickOpenCredit;
		UIEventListener.Get(btnOpenCredit.gameObject).onClick += OnClickOpenCredit;
		
		RefreshStatus();
	}
	
	private void OnClickOpenCredit(GameObject go) {
		popupCredit.Open();
	}
	
	private void OnClickLogout(GameObject go) {
	}
	
	public void OnClickCyronexApp(GameObject go) {		
	}
	
	private void OnClickDropout(GameObject go) {
	}
	
	private void OnClickMailTo(GameObject go) {
	}
	
	private void OnClickCyronexPolicy(GameObject go) {
	}
	
	private void OnClickEvent(GameObject go) {
		NetworkManager.GetInstance().GoEventButton();
	}
	
	private void OnLogout() {
		NetworkManager.GetInstance().SendLogout();
	}
	
	private void OnDropout() {
		NetworkManager.GetInstance().SendDropout();
	}
	
	/// <summary>
	/// Shows only one panel: options wins when both category boxes are checked, and neither panel
	/// shows when both are unchecked.
	/// </summary>
	public void RefreshStatus() {
		
		
		pnlCateOptions.SetActive(false);
		pnlCateRecords.SetActive(false);
		
		if(cbxCateOptions.isChecked) {
			pnlCateOptions.SetActive(true);
		} else if(cbxCateRecords.isChecked) {
			pnlCateRecords.SetActive(true);
		}
		
		// Only a volume of exactly 0 counts as off; any other value checks the box.
		if(Options.GetInstance().GetSoundVol()==0.0f){
			this.cbxOptionSound.isChecked = false;
		}else{
			this.cbxOptionSound.isChecked = true;
		}
		
		if(Options.GetInstance().GetBGMVol()==0.0f){
			this.cbxOptionMusic.isChecked = false;
		}else{
			this.cbxOptionMusic.isChecked = true;
		}
		
		// Performance level 3 shows as unchecked and every other level as checked, which matches
		// OnClickPerformanceLevel writing 1 or 3.
		if(Options.staticPerformanceLevel == 3){
			this.cbxOptionPerformanceLevel.isChecked = false;
		}else{
			this.cbxOptionPerformanceLevel.isChecked = true;
		}
		
		lblSystemInfo.text = TextDatas.VER_INFO;
		
		PlayerInfo playerInfo = PlayerInfo.GetInstance();
		
		this.lblScore.text = UIManager.GetCommaScore(playerInfo.recordScore);
		this.lblScoreSub.text = string.Format(TextDatas.SCORE, UIManager.GetCommaScore(playerInfo.recordScoreSub));
		this.lblPlayCount.text = string.Format(TextDatas.STAGE_NUM, UIManager.GetCommaScore(playerInfo.recordPlayCount));
		this.lblGetMoney.text = UIManager.GetCommaScore(playerInfo.recordGetMoney);
		// The stored distance is divided by 10 before comma formatting, and the unit suffix is
		// added afterwards.
		this.lblDistance.text = string.Format(TextDatas.RESULT_DISTANCE, UIManager.GetCommaScore((playerInfo.recordDistance/10)) + TextDatas.INFO_MITER);
	}
	
	private void OnClickCateOptions(GameObject go) {
		pnlCateOptions.SetActive(true);
		pnlCateRecords.SetActive(false);
	}
	
	private void OnClickCateRecords(GameObject go) {
		pnlCateOptions.SetActive(false);
		pnlCateRecords.SetActive(true);
	}
	
	/// <summary>
	/// Reads the checkbox's current state and sets volume 1 when checked, 0 otherwise; OnClickMusic
	/// does the same for background music.
	/// </summary>
	private void OnClickSound(GameObject go) {
		if(this.cbxOptionSound.isChecked) {
			Options.GetInstance().SetSoundVol(1.0f);
		} else {
			Options.GetInstance().SetSoundVol(0.0f);
		}
	}
	
	private void OnClickMusic(GameObject go) {
		if(this.cbxOptionMusic.isChecked) {
			Options.GetInstance().SetBGMVol(1.0f);
		} else {
			Options.GetInstance().SetBGMVol(0.0f);
		}
	}
	
	/// <summary>
	/// Both branches rebuild the snow renderer after changing the level, so the main UI effect
	/// follows the new setting.
	/// </summary>
	private void OnClickPerformanceLevel(GameObject go) {
		if(this.cbxOptionPerformanceLevel.isChecked) {
			Options.GetInstance().SetPerformanceLevel (1);
			
			MainUIEffectManager.GetInstance().InitSnowRenderer();
			
		} else {
			Options.GetInstance().SetPerformanceLevel (3);
			
			MainUIEffectManager.GetInstance().InitSnowRenderer();
		}
	}
	
	private void OnClickPushEnable(GameObject go) {
	}
	
	private void OnClickResolution4x3(GameObject go) {
	}
	
	private void OnClickJoinChamp(GameObject go) {
	}
	
	/// <summary>
	/// Closing only hides the popup.
	/// </summary>
	public override void CloseEvent() {
		this.gameObject.SetActive(false);
	}
	
}
