/*
 * Drives a start menu. LoadConnect wires the buttons' click handlers and, depending on the stored
 * "whoareyou" preference, either shows the menu or goes straight to loading. Starting the game,
 * from GameStart or the start button, hides every menu button, shows the progress widgets and runs
 * a coroutine that loads "scene_play" asynchronously. The coroutine stores the operation in async,
 * which FixedUpdate polls to fill the bar and a percentage label. The exit button, more-games
 * button and Escape key either open a popup or send a command through AndroidManager, chosen by
 * the same preference.
 */
using UnityEngine;
using System.Collections;

public class LoadScene : MonoBehaviour
{
    public UISlider loadingProgress;
    public UILabel loadingProgressText;

    public UIPopupGameExit popupGameExit;
    public UIButton btnMoreGame;
    public UIButton btnSetup;
    public UIButton btnAboutGame;
    public UIButton btnExitGame;
    public UIButton btnStartGame;
    public UIPopupCredit popupAbout;
    public UIPopupSetup popupSetup;

    /// <summary>
    /// Set once loading begins; FixedUpdate draws progress only while this is true and async has
    /// been assigned.
    /// </summary>
    private bool bGameStart = false;
    /// <summary>
    /// Kept from the coroutine so FixedUpdate can read load progress; null until the first load
    /// starts.
    /// </summary>
    private AsyncOperation async;

    /// <summary>
    /// Whole percent, truncated: progress 0.456 becomes 45.
    /// </summary>
    private int progress;

    public void LoadConnect()
    {
        bGameStart = false;
        // Each handler is removed before it is added, so calling LoadConnect again leaves one
        // subscription instead of firing the handler twice per click; removing a handler that is
        // not subscribed does nothing.
        UIEventListener.Get(btnMoreGame.gameObject).onClick -= OnClickMoreGame;
        UIEventListener.Get(btnMoreGame.gameObject).onClick += OnClickMoreGame;

        UIEventListener.Get(btnSetup.gameObject).onClick -= OnClickSetUp;
        UIEventListener.Get(btnSetup.gameObject).onClick += OnClickSetUp;

        UIEventListener.Get(btnAboutGame.gameObject).onClick -= OnClickAboutGame;
        UIEventListener.Get(btnAboutGame.gameObject).onClick += OnClickAboutGame;

        UIEventListener.Get(btnExitGame.gameObject).onClick -= OnClickExitGame;
        UIEventListener.Get(btnExitGame.gameObject).onClick += OnClickExitGame;

        UIEventListener.Get(btnStartGame.gameObject).onClick -= OnClickStartGame;
        UIEventListener.Get(btnStartGame.gameObject).onClick += OnClickStartGame;
        bGameStart = false;

        // Each value in this list skips the menu: the widgets are hidden here, then GameStart
        // hides the setup button, shows the progress widgets again and begins loading at once.
        if (PlayerPrefs.GetString("whoareyou") == "Rennetix_sytx" || PlayerPrefs.GetString("whoareyou") == "Rennetix_kysm" || PlayerPrefs.GetString("whoareyou") == "Rennetix_zm" || PlayerPrefs.GetString("whoareyou") == "Rennetix_UC" || PlayerPrefs.GetString("whoareyou") == "Rennetix_yxb" || PlayerPrefs.GetString("whoareyou") == "Rennetix_tudou" || PlayerPrefs.GetString("whoareyou") == "Rennetix_tencent" || PlayerPrefs.GetString("whoareyou") == "Rennetix_uucun" || PlayerPrefs.GetString("whoareyou") == "Rennetix_dov" || PlayerPrefs.GetString("whoareyou") == "Rennetix_huaqin" || PlayerPrefs.GetString("whoareyou") == "Rennetix_HUAWEI" || PlayerPrefs.GetString("whoareyou") == "Rennetix_dangle" || PlayerPrefs.GetString("whoareyou") == "Rennetix_neizhi1" || PlayerPrefs.GetString("whoareyou") == "Rennetix_liulanqi" || PlayerPrefs.GetString("whoareyou") == "Rennetix_tianyu" || PlayerPrefs.GetString("whoareyou") == "Rennetix_sxhy" || PlayerPrefs.GetString("whoareyou") == "Rennetix_aliyun" || PlayerPrefs.GetString("whoareyou") == "Rennetix_VIVO" || PlayerPrefs.GetString("whoareyou") == "Rennetix_baidu2" || PlayerPrefs.GetString("whoareyou") == "Rennetix_yyh" || PlayerPrefs.GetString("whoareyou") == "Rennetix_youyi" || PlayerPrefs.GetString("whoareyou") == "Rennetix_xiaomi" || PlayerPrefs.GetString("whoareyou") == "Rennetix_wdj" || PlayerPrefs.GetString("whoareyou") == "Rennetix_samsung" || PlayerPrefs.GetString("whoareyou") == "qianchi" || PlayerPrefs.GetString("whoareyou") == "nearme" || PlayerPrefs.GetString("whoareyou") == "lenovo" || PlayerPrefs.GetString("whoareyou") == "jinshan" || PlayerPrefs.GetString("whoareyou") == "gionee" || PlayerPrefs.GetString("whoareyou") == "Rennetix_feiliu" || PlayerPrefs.GetString("whoareyou") == "Rennetix_aiqiyi" || PlayerPrefs.GetString("whoareyou") == "Rennetix_91" || PlayerPrefs.GetString("whoareyou") == "Rennetix_4399" || PlayerPrefs.GetString("whoareyou") == "gomarket" || PlayerPrefs.GetString("whoareyou") == "Xiaomi" || PlayerPrefs.GetString("whoareyou") == "Baidu" || PlayerPrefs.GetString("whoareyou") == "360" || PlayerPrefs.GetString("whoareyou") == "Rennetix_coolpad")
        {
            btnMoreGame.gameObject.SetActive(false);
            btnAboutGame.gameObject.SetActive(false);
            btnExitGame.gameObject.SetActive(false);
            btnStartGame.gameObject.SetActive(false);
            loadingProgress.gameObject.SetActive(false);
            loadingProgressText.gameObject.SetActive(false);
            GameStart();
        }
        else if (PlayerPrefs.GetString("whoareyou") == "YidongMM" || PlayerPrefs.GetString("whoareyou") == "Liantong")
        {
            // For these two values the menu is shown without the more-games button, and the
            // progress widgets stay hidden until a start.
            btnMoreGame.gameObject.SetActive(false);
            btnAboutGame.gameObject.SetActive(true);
            btnExitGame.gameObject.SetActive(true);
            btnStartGame.gameObject.SetActive(true);
            loadingProgress.gameObject.SetActive(false);
            loadingProgressText.gameObject.SetActive(false);
        }
        else
        {
            // Any other value, or no stored key, shows the full menu with the progress widgets
            // hidden.
            btnAboutGame.gameObject.SetActive(true);
            btnExitGame.gameObject.SetActive(true);
            btnStartGame.gameObject.SetActive(true);
            loadingProgress.gameObject.SetActive(false);
            loadingProgressText.gameObject.SetActive(false);
            btnMoreGame.gameObject.SetActive(true);
        }
    }

    IEnumerator myLoadScene()
    {
        // This call runs inside StartCoroutine, before the first yield, so async is already set
        // when the starting method returns; yielding the operation resumes only once the load
        // finishes.
        async = Application.LoadLevelAsync("scene_play");

        yield return async;
    }

    void FixedUpdate()
    {
        // Updates stop once the load reports done, so the bar and label keep their last values.
        if (bGameStart && async != null && !async.isDone)
        {
            loadingProgress.sliderValue = async.progress;
            progress = (int)(async.progress * 100);

            loadingProgressText.text = progress.ToString() + "%";
        }
    }

    private void OnClickMoreGame(GameObject go)
    {
        Debug.Log("ClickMoreGame");

        // Only these three values send the more-games command to the Android side; for all others
        // a click only writes the log line.
        if (PlayerPrefs.GetString("whoareyou") == "360GWB" || PlayerPrefs.GetString("whoareyou") == "YidongGD" || PlayerPrefs.GetString("whoareyou") == "Dianxin")
        {
            Debug.Log("--sendandroid");
            AndroidManager.Instance.sendToAndroid(AndroidManager.PURCHASE_OPEN_MOREGAME);	//调用java 方法
        }
    }

    private void OnClickSetUp(GameObject go)
    {
        Debug.Log("ClickSetup");
        popupSetup.Open();
    }

    private void OnClickAboutGame(GameObject go)
    {
        Debug.Log("AboutGame");
        popupAbout.Open();
    }

    private void OnClickExitGame(GameObject go)
    {
        Debug.Log("ExitGame");

        // For these two values exit is handed to the Android side; every other value opens the
        // exit popup.
        if (PlayerPrefs.GetString("whoareyou") == "YidongGD" || PlayerPrefs.GetString("whoareyou") == "360GWB")
        {
            Debug.Log("--sendandroid");
            AndroidManager.Instance.sendToAndroid(AndroidManager.ANDROID_YIDONG_GD_EXIT);	//调用java 方法
        }
        else
        {
            popupGameExit.Open();
        }
    }

    public void GameStart()
    {
        PlayerPrefs.SetInt("GDSOUND", 0);

        // The flag is set before the coroutine starts, and FixedUpdate also waits for async, so
        // nothing is drawn before the load operation exists.
        bGameStart = true;
        btnStartGame.gameObject.SetActive(false);
        btnMoreGame.gameObject.SetActive(false);
        btnAboutGame.gameObject.SetActive(false);
        btnExitGame.gameObject.SetActive(false);
        btnSetup.gameObject.SetActive(false);

        Debug.Log("StartGame");
        // Cleared so no old percentage shows before the first FixedUpdate of this load.
        loadingProgressText.text = string.Empty;
        loadingProgress.gameObject.SetActive(true);
        loadingProgressText.gameObject.SetActive(true);
        StartCoroutine(myLoadScene());
    }

    /// <summary>
    /// Same steps in the same order as GameStart; a change to one start path has to be made to both
    /// to keep them alike.
    /// </summary>
    private void OnClickStartGame(GameObject go)
    {
        PlayerPrefs.SetInt("GDSOUND", 0);

        bGameStart = true;
        btnStartGame.gameObject.SetActive(false);
        btnMoreGame.gameObject.SetActive(false);
        btnAboutGame.gameObject.SetActive(false);
        btnExitGame.gameObject.SetActive(false);
        btnSetup.gameObject.SetActive(false);

        Debug.Log("StartGame");
        loadingProgressText.text = string.Empty;
        loadingProgress.gameObject.SetActive(true);
        loadingProgressText.gameObject.SetActive(true);
        StartCoroutine(myLoadScene());
    }

    // Update is called once per frame
    void Update()
    {
        // Checked every frame, even while the scene is loading.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // This set adds "Baidu" to the two values the exit button forwards, so for that value
            // Escape and the exit button take different paths.
            if (PlayerPrefs.GetString("whoareyou") == "Baidu" || PlayerPrefs.GetString("whoareyou") == "360GWB" || PlayerPrefs.GetString("whoareyou") == "YidongGD")
            {
                AndroidManager.Instance.sendToAndroid(AndroidManager.ANDROID_YIDONG_GD_EXIT);	//调用java 方法
            }
            else
            {
                popupGameExit.Open();
            }
        }
    }
}
