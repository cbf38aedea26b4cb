/*
 * Central game controller, reached through a static instance set in Awake. It loads saved counters
 * into the menu, switches between the menu, shop, crystal, continue and game-over panels, tracks
 * the run's score and crystal balance, grants milestone rewards, and saves on game over. Start
 * loads the data, polling each frame until the save manager exists. A run goes HideStartMenu, then
 * repeated SetCurrentTouchScore calls, then GameOver and a delayed DelayGameOver, then either
 * ContinueGame from the keep-game panel or RetryGame back to the menu.
 */
using UnityEngine;
using System.Collections;

public class Core : MonoBehaviour
{
    public GameOver_GUI mc_GameOver_GUI;
    public StartMenu_GUI mc_StartMenu_GUI;
    public Game_GUI mc_Game_GUI;
    public Keepgame_GUI mc_Keepgame_GUI;
    public Shop_GUI mc_Shop_GUI;
    public GameObject mc_Cristal_GUI;
    public TitlePopController mc_Message_GUI;

    public int crystals = 500;
	public int games_played = 0;
    public int touch_scores = 0;
    public int best_touch_scores = 0;
    public string fantom_verible = "fantom verable";

    /// <summary>
    /// Remembers which panel the crystal panel replaced, so CloseCristalPanel reopens either the
    /// start menu or the keep-game panel.
    /// </summary>
    bool isCristalPanelOpenFromMenu;

    private static Core instance;

    /// <summary>
    /// Counts game overs until the next interstitial. Starting at 3, the first ad comes on the
    /// third game over; after the reset to 4 it comes on every fourth one.
    /// </summary>
    private int gameOverCounter_for_Ad = 3;

	static public Core GetInstance()
	{
		return instance;
	}

	void Awake()
	{
		// GetInstance returns null until this Awake has run.
		instance = this;
        fantom_verible = "fantom verable";
	}

    void Start()
    {
		SoundController.GetInstance().PlaySound(SoundController.SingleType.BACK);
        LoadParamsData();
        
    }

    private void LoadParamsData()
    {
        // When the save manager is not yet available, the coroutine below retries this same method
        // once it appears.
        if (SaveManager.GetInstance() != null)
        {
            SaveManager save = SaveManager.GetInstance();
            games_played = save.GetParamsData(SaveManager.SaveTypeData.GAMES);
            mc_StartMenu_GUI.games_played_label.text = "Games played: " + games_played;
            best_touch_scores = save.GetParamsData(SaveManager.SaveTypeData.SCORE);
            mc_StartMenu_GUI.best_touch_score_label.text = "Best score: " + best_touch_scores;
            crystals = save.GetParamsData(SaveManager.SaveTypeData.CRYSTAL);
            mc_StartMenu_GUI.crystal_label.text = string.Empty + crystals;

            // The shop is initialised only after the saved values are loaded.
            mc_Shop_GUI.InitShop();
        }
        else StartCoroutine(WaitForLoadSaveClass());
        
    }

    IEnumerator WaitForLoadSaveClass()
    {
        while (true)
        {
            // Yielding 0 waits one frame, so the check runs once per frame with no timeout.
            if (SaveManager.GetInstance() != null) break;
            yield return 0;
        }
        LoadParamsData();
    }

    public void SocialShare_btn()
    {
        string share_title = "My best score";
        string share_message = "My record score in 'Zig Zag Glow' " + best_touch_scores;
        // Picks localized share text when the device language is Russian, Ukrainian or Belarusian;
        // every other language keeps the English text.
        if (Application.systemLanguage == SystemLanguage.Russian
            || Application.systemLanguage == SystemLanguage.Ukrainian || Application.systemLanguage == SystemLanguage.Belarusian)
        {
            share_title = "Мой рекорд";
            share_message = "Мой рекорд в 'Zig Zag Glow' " + best_touch_scores;
        }
        SA_Singleton<AndroidGoogleAnalytics>.Instance.SendEvent("Events", "Share_btn", "click");
        // The best score goes into the message together with a store link; the last argument is
        // left empty.
        AndroidSocialGate.StartShareIntent(share_title, share_message + " https://play.google.com/store/apps/details?id=com.DalreVia.ZigZagGlow", string.Empty);
    }

    public void Rating_btn()
    {
		SoundController.GetInstance().PlaySound(SoundController.SingleType.INTERFACE);
        SA_Singleton<AndroidGoogleAnalytics>.Instance.SendEvent("Events", "Rating_btn", "click");
    }

    public void Like_btn()
    {
		SoundController.GetInstance().PlaySound(SoundController.SingleType.INTERFACE);
        SA_Singleton<AndroidGoogleAnalytics>.Instance.SendEvent("Events", "Like_btn", "click");
        Application.OpenURL("market://details?id=com.DalreVia.ZigZagGlow");
    }

    public void MoreGame_btn()
    {
		SoundController.GetInstance().PlaySound(SoundController.SingleType.INTERFACE);
        SA_Singleton<AndroidGoogleAnalytics>.Instance.SendEvent("Events", "MoreGame_btn", "click");
        Application.OpenURL("market://search?q=pub:DalreVia Games");
    }

    public void RemoveAd_btn()
    {
		SoundController.GetInstance().PlaySound(SoundController.SingleType.INTERFACE);
        // Only starts the purchase; whether ads show is decided by the "Ads" player pref read in
        // DelayGameOver.
        GoogleBillingManager.purchase("remove_ad");
    }

    public void OpenShop()
    {
        SoundController.GetInstance().PlaySound(SoundController.SingleType.INTERFACE);
        mc_StartMenu_GUI.gameObject.SetActive(false);
        mc_Shop_GUI.gameObject.SetActive(true);
        // InitShop runs on every opening, not only at load.
        mc_Shop_GUI.InitShop();
    }

    public void CloseShop()
    {
        SoundController.GetInstance().PlaySound(SoundController.SingleType.INTERFACE);
        mc_StartMenu_GUI.gameObject.SetActive(true);
        mc_Shop_GUI.gameObject.SetActive(false);
    }

    public void OpenCristalPanel()
    {
        SoundController.GetInstance().PlaySound(SoundController.SingleType.INTERFACE);
        // The start menu's own active flag decides where the panel was opened from. Any other case
        // is treated as coming from the keep-game panel, which gets hidden.
        if (mc_StartMenu_GUI.gameObject.activeSelf)
        {
            isCristalPanelOpenFromMenu = true;
            mc_StartMenu_GUI.gameObject.SetActive(false);
        }
        else
        {
            isCristalPanelOpenFromMenu = false;
            mc_Keepgame_GUI.gameObject.SetActive(false);
        }
        mc_Cristal_GUI.SetActive(true);
    }

    public void CloseCristalPanel()
    {
        SoundController.GetInstance().PlaySound(SoundController.SingleType.INTERFACE);
        if (isCristalPanelOpenFromMenu)
        {
            mc_StartMenu_GUI.gameObject.SetActive(true);
        }
        else
        {
            // Recomputes the continue price (score / 20, integer division) before the keep-game
            // panel is shown again.
            mc_Keepgame_GUI.cristal_count.text = string.Empty + touch_scores / 20;
            mc_Keepgame_GUI.gameObject.SetActive(true);
        }
        mc_Cristal_GUI.SetActive(false);
    }

    public void HideStartMenu()
    {
		mc_StartMenu_GUI.gameObject.SetActive(false);
        mc_Game_GUI.gameObject.SetActive(true);

        // Resets the run score, then adds 0 to refresh the score label. No milestone equals 0, so
        // no reward fires.
        touch_scores = 0;
        SetCurrentTouchScore(0);
        mc_Game_GUI.touch_cristal_label.text = string.Empty + crystals;

        // Starts movement to the right only when the player is stopped.
        if (UserMotor.GetInstance().currentMotion == UserMotor.DirectMotionType.STOP)
        {
            UserMotor.GetInstance().SetDirectMotion(UserMotor.DirectMotionType.RIGHT);
        }

		// Counted here but saved only in GameOver.
		games_played++;
    }

    public void ContinueGame()
    {
        // Continuing costs score / 20 crystals using integer division. For example, 250 points
        // cost 12, and any score under 20 continues for free.
        mc_Keepgame_GUI.cristal_count.text = string.Empty + touch_scores / 20;
        // With too few crystals, opens the crystal panel in place of the keep-game panel, flagged
        // so that closing it returns there, and does not resume.
        if (crystals < touch_scores / 20)
        {
            isCristalPanelOpenFromMenu = false;
            mc_Keepgame_GUI.gameObject.SetActive(false);
            mc_Cristal_GUI.SetActive(true);
            return;
        }
        // Spends the cost and resumes. The run score is kept, so a later continue in the same run
        // costs at least as much.
        crystals -= touch_scores / 20;
        mc_Game_GUI.touch_cristal_label.text = string.Empty + crystals;        
        mc_Keepgame_GUI.gameObject.SetActive(false);
        UserMotor.GetInstance().ContinueMotion();
    }

    public void GameOver(float _timeDelay)
    {
        // Panel switching waits for the delay, but the labels and saves below happen at once.
        Invoke("DelayGameOver", _timeDelay);
        mc_GameOver_GUI.curr_touch_score_label.text = string.Empty + touch_scores;
        // SetCurrentTouchScore already raises best_touch_scores during play, so this is true only
        // when the run reached or tied the best; the record is then saved.
        if (best_touch_scores <= touch_scores)
        {
            best_touch_scores = touch_scores;
            SaveManager.GetInstance().SaveParamsData(best_touch_scores, SaveManager.SaveTypeData.SCORE);
        }
        mc_GameOver_GUI.best_touch_score_label.text = string.Empty + best_touch_scores;
        // Crystal and game counts are saved on every game over, not only on a new record.
        SaveManager.GetInstance().SaveParamsData(crystals, SaveManager.SaveTypeData.CRYSTAL);
        SaveManager.GetInstance().SaveParamsData(games_played, SaveManager.SaveTypeData.GAMES);
        
    }

    void DelayGameOver()
    {
        gameOverCounter_for_Ad--;
        if (gameOverCounter_for_Ad <= 0)
        {
            // The interstitial is skipped when the "Ads" player pref is non-zero, but the counter
            // still resets.
            if (PlayerPrefs.GetInt("Ads", 0) == 0)
            {
                GoogleAdMobManager.GetInstance().ShowInterstitialAd();
            }
            gameOverCounter_for_Ad = 4;
        }
        mc_Message_GUI.gameObject.SetActive(false);
        mc_Keepgame_GUI.gameObject.SetActive(false);
        mc_GameOver_GUI.gameObject.SetActive(true);
        mc_Game_GUI.gameObject.SetActive(false);
        // Stopping motion here lets HideStartMenu restart movement to the right on the next run.
        UserMotor.GetInstance().SetDirectMotion(UserMotor.DirectMotionType.STOP);
    }

    public void RetryGame()
    {
		SoundController.GetInstance().PlaySound(SoundController.SingleType.INTERFACE);
        mc_GameOver_GUI.gameObject.SetActive(false);
        mc_StartMenu_GUI.gameObject.SetActive(true);
        // Rebuilds the level before the next run and refreshes the menu labels from the in-memory
        // counts.
        GeneratorLevel.GetInstance().RegenerateLevel();
        mc_StartMenu_GUI.games_played_label.text = "Games played: " + games_played;
        mc_StartMenu_GUI.crystal_label.text = string.Empty + crystals;
    }

    public void SetCurrentTouchScore(int _cnt)
	{
		// Adds _cnt to the run score; passing 0 only refreshes the label.
		touch_scores += _cnt;
        mc_Game_GUI.touch_score_label.text = "Score: " + touch_scores;

		// The best score rises live during the run but is persisted only in GameOver.
		if(best_touch_scores <= touch_scores)
		{
			best_touch_scores = touch_scores;
		}

        // Crystal rewards fire only when the total equals a milestone exactly, so an increment
        // that jumps over 100, 200 up to 700, or 1000 skips it, and 800 and 900 give nothing.
        // These rewards repeat every run because HideStartMenu resets the score.
        if (touch_scores == 100)
        {
            mc_Message_GUI.title.text = "Progress 100 scores!";
            mc_Message_GUI.reward.text = "Bonus 10 cristals";
            SetCrystal(10);
            mc_Message_GUI.gameObject.SetActive(true);
			SoundController.GetInstance().PlaySound(SoundController.SingleType.TXT);
			
        }
        else if (touch_scores == 200)
        {
            mc_Message_GUI.title.text = "Progress 200 scores!";
            mc_Message_GUI.reward.text = "Bonus 20 cristals";
            SetCrystal(20);
            mc_Message_GUI.gameObject.SetActive(true);
			SoundController.GetInstance().PlaySound(SoundController.SingleType.TXT);
        }
        else if (touch_scores == 300)
        {
            mc_Message_GUI.title.text = "Progress 300 scores!";
            mc_Message_GUI.reward.text = "Bonus 40 cristals";
            SetCrystal(40);
            mc_Message_GUI.gameObject.SetActive(true);
			SoundController.GetInstance().PlaySound(SoundController.SingleType.TXT);
        }
        else if (touch_scores == 400)
        {
            mc_Message_GUI.title.text = "Progress 400 scores!";
            mc_Message_GUI.reward.text = "Bonus 80 cristals";
            SetCrystal(80);
            mc_Message_GUI.gameObject.SetActive(true);
			SoundController.GetInstance().PlaySound(SoundController.SingleType.TXT);
        }
        else if (touch_scores == 500)
        {
            mc_Message_GUI.title.text = "Progress 500 scores!";
            mc_Message_GUI.reward.text = "Bonus 100 cristals";
            SetCrystal(100);
            mc_Message_GUI.gameObject.SetActive(true);
			SoundController.GetInstance().PlaySound(SoundController.SingleType.TXT);
        }
        else if (touch_scores == 600)
        {
            mc_Message_GUI.title.text = "Progress 600 scores!";
            mc_Message_GUI.reward.text = "Bonus 100 cristals";
            SetCrystal(100);
            mc_Message_GUI.gameObject.SetActive(true);
			SoundController.GetInstance().PlaySound(SoundController.SingleType.TXT);
        }
        else if (touch_scores == 700)
        {
            mc_Message_GUI.title.text = "Progress 700 scores!";
            mc_Message_GUI.reward.text = "Bonus 100 cristals";
            SetCrystal(100);
            mc_Message_GUI.gameObject.SetActive(true);
			SoundController.GetInstance().PlaySound(SoundController.SingleType.TXT);
        }
        else if (touch_scores == 1000)
        {
            mc_Message_GUI.title.text = "You are ZigZag Master";
            mc_Message_GUI.reward.text = "Bonus 300 cristals";
            SetCrystal(300);
            mc_Message_GUI.gameObject.SetActive(true);
			SoundController.GetInstance().PlaySound(SoundController.SingleType.TXT);
        }

        // Skin unlocks use a separate chain at 150, 250 up to 750, opening skins 22 up to 34 in
        // steps of 2. Each fires only if that skin is not yet open, and these values never
        // coincide with the crystal milestones above.
        if (touch_scores == 150 && !mc_Shop_GUI.IsSkinOpen(22))
        {
            mc_Message_GUI.title.text = "Progress 150 scores!";
            mc_Message_GUI.reward.text = "Skin opened!";
            mc_Message_GUI.gameObject.SetActive(true);
            mc_Shop_GUI.OpenSkinAndShow(22);
			SoundController.GetInstance().PlaySound(SoundController.SingleType.TXT);
        }
        else if (touch_scores == 250 && !mc_Shop_GUI.IsSkinOpen(24))
        {
            mc_Message_GUI.title.text = "Progress 250 scores!";
            mc_Message_GUI.reward.text = "Skin opened!";
            mc_Message_GUI.gameObject.SetActive(true);
            mc_Shop_GUI.OpenSkinAndShow(24);
			SoundController.GetInstance().PlaySound(SoundController.SingleType.TXT);
        }
        else if (touch_scores == 350 && !mc_Shop_GUI.IsSkinOpen(26))
        {
            mc_Message_GUI.title.text = "Progress 350 scores!";
            mc_Message_GUI.reward.text = "Skin opened!";
            mc_Message_GUI.gameObject.SetActive(true);
            mc_Shop_GUI.OpenSkinAndShow(26);
			SoundController.GetInstance().PlaySound(SoundController.SingleType.TXT);
        }
        else if (touch_scores == 450 && !mc_Shop_GUI.IsSkinOpen(28))
        {
            mc_Message_GUI.title.text = "Progress 450 scores!";
            mc_Message_GUI.reward.text = "Skin opened!";
            mc_Message_GUI.gameObject.SetActive(true);
            mc_Shop_GUI.OpenSkinAndShow(28);
			SoundController.GetInstance().PlaySound(SoundController.SingleType.TXT);
        }
        else if (touch_scores == 550 && !mc_Shop_GUI.IsSkinOpen(30))
        {
            mc_Message_GUI.title.text = "Progress 550 scores!";
            mc_Message_GUI.reward.text = "Skin opened!";
            mc_Message_GUI.gameObject.SetActive(true);
            mc_Shop_GUI.OpenSkinAndShow(30);
			SoundController.GetInstance().PlaySound(SoundController.SingleType.TXT);
        }
        else if (touch_scores == 650 && !mc_Shop_GUI.IsSkinOpen(32))
        {
            mc_Message_GUI.title.text = "Progress 650 scores!";
            mc_Message_GUI.reward.text = "Skin opened!";
            mc_Message_GUI.gameObject.SetActive(true);
            mc_Shop_GUI.OpenSkinAndShow(32);
			SoundController.GetInstance().PlaySound(SoundController.SingleType.TXT);
        }
        else if (touch_scores == 750 && !mc_Shop_GUI.IsSkinOpen(34))
        {
            mc_Message_GUI.title.text = "Progress 750 scores!";
            mc_Message_GUI.reward.text = "Skin opened!";
            mc_Message_GUI.gameObject.SetActive(true);
            mc_Shop_GUI.OpenSkinAndShow(34);
			SoundController.GetInstance().PlaySound(SoundController.SingleType.TXT);
        }
	}

    public void SetCrystal(int _cnt)
    {
		// Plays the crystal sound and updates both the menu and in-game labels. Negative values
		// are not blocked here, and the balance stays in memory until GameOver saves it.
		SoundController.GetInstance().PlaySound(SoundController.SingleType.CRYSTAL);
        crystals += _cnt;
        mc_StartMenu_GUI.crystal_label.text = string.Empty + crystals;
        mc_Game_GUI.touch_cristal_label.text = string.Empty + crystals;
    }
	
}
