using UnityEngine;

/// <summary>
/// Main menu scene. Handles the menu panels, the rate prompt, banner and interstitial ads, and the
/// choice of controls and mode.
/// </summary>
public class MainMenuUI : MonoBehaviour {

    //Get Refference For MainMenu
    public GameObject mainMenu;

    //Get Refference For levelselection
    public GameObject levelSelection;

    //Get Refference For exitDial
    public GameObject exitDial;

    //Get Refference For rateusDial
    public GameObject rateUsDial;

    //Get Refference For HelpScreen
    public GameObject HelpScreen;


    //Get Refference For controllSelection
    public GameObject controllSelection;

    //Get Refference For modeSelection
    public GameObject modeSelection;

    //Get Refference For Loading
    public GameObject Loading;

    void Start()
    {
		levelSelection.SetActive (false);
        controllSelection.SetActive(false);
        modeSelection.SetActive(false);
        Loading.SetActive(false);
        // The control choice resets to buttons on every menu load.
        Preferences.Instance.Controlls = "Buttons";
        //Check If Returning From Level Selection
        if (GameManager.Instance.isBackLevelSelection)
        {
            mainMenu.SetActive(false);
            modeSelection.SetActive(true);
            if (!PlayerPrefsX.GetBool("cts_unlock_remove_ads"))
            {
                ConsoliAds.Instance.ShowInterstitial(1);
            }
        }
        else
        {
            mainMenu.SetActive(true);
            levelSelection.SetActive(false);
            if (!PlayerPrefsX.GetBool("cts_unlock_remove_ads"))
            {
                ConsoliAds.Instance.ShowInterstitial(0);
            }
        }
        //Make Exit Dial Deactive
        exitDial.SetActive(false);
        //Make RateUs Dial Deactive
        rateUsDial.SetActive(false);
        HelpScreen.SetActive(false);

        //Make Time In Normal In Case of Back from Game Play
        Time.timeScale = 1;
        AudioListener.pause = false;

        // RateUs counts menu visits and is raised at the end of Start, so the first visit (count
        // 0) never shows the prompt. Before rating, the prompt shows on every later visit. After
        // rating, it shows every seventh visit, for example at counts 7, 14 and 21.
        if (Preferences.Instance.RateUs == 0)
        {
            rateUsDial.SetActive(false);
        }
        else
        {
            if (Preferences.Instance.isRate == 1)
            {
                if (Preferences.Instance.RateUs % 7 == 0)
                {
                    rateUsDial.SetActive(true);
                }
                else
                {
                    rateUsDial.SetActive(false);
                }
            }
            else
            {
                rateUsDial.SetActive(true);
            }
        }
        if (!PlayerPrefsX.GetBool("cts_unlock_remove_ads"))
        {
            ConsoliAds.Instance.hideAds = false;
            ConsoliAds.Instance.ShowBanner(0);
        }
        // Raised last, so the checks above use the count from before this visit.
        Preferences.Instance.RateUs++;
    }
    void Update()
    {
        //Show Exit Dial When Press Back Key
        if (Input.GetKey(KeyCode.Escape))
        {
            exitDial.SetActive(true);
        }
    }
    //Function Called With PlayButton
    public void Play()
    {
        modeSelection.SetActive(true);
        if (!PlayerPrefsX.GetBool("cts_unlock_remove_ads"))
        {
            ConsoliAds.Instance.ShowInterstitial(1);
        }
    }
    //Function Called With MoreFunButton
    public void MoreFun()
    {
        Application.OpenURL(ConsoliAds.Instance.MoreFunURL());
    }
    //Function Called With RateUs
    public void RateUs()
    {
        Preferences.Instance.isRate = 1;
        // Marks the game as rated, so later prompts drop to every seventh visit.
        NPBinding.Utility.RateMyApp.AskForReviewNow();
    }
    //Function Called With HelpButton
    public void Help()
    {
        if (!PlayerPrefsX.GetBool("cts_unlock_remove_ads"))
        {
            ConsoliAds.Instance.HideBanner();
        }
        HelpScreen.SetActive(true);
    }
    //Function Called With CloseButton
    public void CloseHelp()
    {
        HelpScreen.SetActive(false);
        if (!PlayerPrefsX.GetBool("cts_unlock_remove_ads"))
        {
            ConsoliAds.Instance.ShowBanner(0);
        }
    }
    //Function Called With ExitButton
    public void Exit()
    {
        //Show ExitDial
        exitDial.SetActive(true);
    }
    //Function To Close Level Selection 
    public void CloseLevelSelection()
    {
        GameManager.Instance.isBackLevelSelection = false;
        mainMenu.SetActive(true);
        levelSelection.SetActive(false);
        if (!PlayerPrefsX.GetBool("cts_unlock_remove_ads"))
        {
            ConsoliAds.Instance.ShowInterstitial(0);
        }
    }
    //Function Called On No Button Click In ExitDial
    public void NoExit()
    {
        //Hide ExitDial
        exitDial.SetActive(false);
    }
    //Function Called On Yes Button Click In ExitDial
    public void YesExit()
    {
        Application.Quit();
    }
    //Function Called On RateUsNow Button Click In rateusDial
    public void RateUsNow()
    {
        Preferences.Instance.isRate = 1;
        Application.OpenURL(ConsoliAds.Instance.RateUsURL());
        rateUsDial.SetActive(false);
    }
    //Function Called On RateUsLAter Button Click In rateusDial
    public void RateUsLater()
    {
        //Hide RateUs Dial
        rateUsDial.SetActive(false);
    }

    public void RemoveAds()
    {
        GSF_InAppController.Instance.BuyInAppProduct(0);

    }

    public void Restore()
    {
        GSF_InAppController.Instance.RestorePurchases();

    }

    public void Setting()
    {
        controllSelection.SetActive(true);
    }
    public void TiltControll()
    {
        controllSelection.SetActive(false);
        Preferences.Instance.Controlls = "Tilt";
    }
    public void ButtonsControlls()
    {
        controllSelection.SetActive(false);
        Preferences.Instance.Controlls = "Buttons";
    }
    public void CarrerMode()
    {
        modeSelection.SetActive(false);
        //Deactive MainMenu
        mainMenu.SetActive(false);
        //Active LavelSelection
        levelSelection.SetActive(true);
        // This string must match the "Carrer" spelling that LevelManager.Awake compares against.
        Preferences.Instance.Mode = "Carrer";
    }
    public void FreeMode()
    {
        modeSelection.SetActive(false);
        //Deactive MainMenu
        mainMenu.SetActive(false);
        //Active Loading
        Loading.SetActive(true);
        //Load Free Mode Car Selection
        Application.LoadLevel(3);
        Preferences.Instance.Mode = "Free";
    }
    public void BackGeneral()
    {
        controllSelection.SetActive(false);
        modeSelection.SetActive(false);
    }
}
