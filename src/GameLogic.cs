using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Drives one gameplay scene. It applies the selected level's time and fuel limits, drains fuel
/// while the engine runs, and opens the pause, game-over, level-complete and final dialogs.
/// </summary>
public class GameLogic : MonoBehaviour {

    //Get Reference For Paused Dial
    public GameObject pausedDial;

    //Get Reference For GameOver Dial
    public GameObject GameOverDial;

    //Get Reference For LevelComplete Dial
    public GameObject LevelCompleteDial;

    //Get Reference For Final Dial
    public GameObject FinalDial;

    //Get Reference For HelpScreen
    public GameObject helpScreen;

    //Get Reference For Loading
    public GameObject Loading;

    //Get Reference For General-Panel UI
    public GameObject GeneralPanel;

    //Get Reference For Time-Panel UI
    public GameObject timePanel;

    public GameObject map;

    public GameObject BgSound;

    //Get Reference For Timer Text
    public Text timerText;

    //Get Reference For Achievments Text
    public Text achievmentsText;

    //Get Reference For General Text
    public Text GeneralText;

	public Slider fuelSlider;

    //Vars For Level Time
    public int levelTime = 200;

	public float levelFuel = 100;

    public float fuelMinus = 0.15f;

	/// <summary>
	/// Runs on every scene load, including replay and next level, so it resets the shared
	/// GameManager flags left from the previous run.
	/// </summary>
	void Start () {
        BgSound.SetActive(true);
        //Make Help Screen Deactive
        helpScreen.SetActive(false);
        Loading.SetActive(false);
        map.SetActive(true);
        //Make State For Game
        GameManager.Instance.isGameOver = false;
        GameManager.Instance.isLevelComplete = false;
        // isStart stays false until the engine is started, so fuel does not drain before then.
        GameManager.Instance.isStart = false;
        GameObject.Find("MiniMap").GetComponent<bl_MiniMap>().LevelName = "Level: " + Preferences.Instance.Level;
        //Set Level And Fuel For Every Level
        switch (Preferences.Instance.Level)
        {
            case 1:
                levelTime = 200;
                levelFuel = 100;
                // The countdown ticks once per second of scaled time, so it halts while
                // Time.timeScale is 0.
                InvokeRepeating("timer", 1.0f, 1.0f);
                timePanel.SetActive(true);
                break;
            case 2:
            levelTime = 300;
            levelFuel = 100;
            InvokeRepeating("timer", 1.0f, 1.0f);
            // Levels 2 and 3 hide the time panel. Their countdown still runs, but Update never
            // ends these levels on time.
            timePanel.SetActive(false);
                break;
            case 3:
            levelTime = 400;
            levelFuel = 100;
            InvokeRepeating("timer", 1.0f, 1.0f);
            timePanel.SetActive(false);
                break;
            case 4:
            levelTime = 120;
            levelFuel = 100;
            InvokeRepeating("timer", 1.0f, 1.0f);
            timePanel.SetActive(true);
                break;
            case 5:
            levelTime = 140;
            // Levels 5 and 6 start with more fuel. For example, 250 units last about 1667 frames
            // at 0.15 per frame.
            levelFuel = 250;
            InvokeRepeating("timer", 1.0f, 1.0f);
            timePanel.SetActive(true);
                break;
            case 6:
            levelTime = 265;
            levelFuel = 350;
            InvokeRepeating("timer", 1.0f, 1.0f);
            timePanel.SetActive(true);
                break;
            // Any other level keeps the field defaults (200 seconds, 100 fuel) and starts no
            // countdown.
            default:
                break;
        }

		//Func For Fuel Logic
		fuelSlider.maxValue = levelFuel;
		// The slider holds the live fuel amount, while levelFuel keeps the starting value.
		fuelSlider.value = levelFuel;

        AudioListener.pause = false;
        ConsoliAds.Instance.HideBanner();
    }
    //Decreases one from LevelTime Var
    void timer()
    {
        // Stops at zero so the shown time never goes negative.
        if (levelTime > 0)
        {
            levelTime--; //Then Sets The Time Text Object
            timerText.text = levelTime.ToString();
        }
    }
    /// <summary>
    /// Fuel drains per frame, not per second, so the burn rate follows the frame rate. At 60 frames
    /// per second and 0.15 per frame, 100 fuel lasts about 11 seconds with the engine running.
    /// </summary>
    void Update()
    {
        //Gets Score From Pref
        achievmentsText.text = Preferences.Instance.Score.ToString();

        // Levels 1 to 3 end only on empty fuel. Levels 4 to 6 also end when the countdown reaches
        // zero.
        switch (Preferences.Instance.Level)
        {
            case 1:
                //Fuel Slider Decrese By fuelMinus
                //And Check It Is Not Less Than 0 <zero> 
			if (fuelSlider.value > 0 && GameManager.Instance.isStart)
			{
				// The slider clamps its value to its minimum, so the empty-fuel check below needs
				// that minimum at 0 or lower.
				fuelSlider.value -= fuelMinus;
			}
			//if Fuel Finished Game Over
			if (fuelSlider.value <= 0)
			{
                    // isGameOver keeps OnGameOver from running again on every later frame while
                    // fuel stays at zero.
                    if (!GameManager.Instance.isGameOver)
                    {
                        GameManager.Instance.isGameOver = true;
                        OnGameOver();
                    }
			}
                break;
            case 2:
                //Fuel Slider Decrese By fuelMinus
                //And Check It Is Not Less Than 0 <zero> 
                if (fuelSlider.value > 0 && GameManager.Instance.isStart)
                {
                    fuelSlider.value -= fuelMinus;
                }
                //if Fuel Finished Game Over
                if (fuelSlider.value <= 0)
                {
                    if (!GameManager.Instance.isGameOver)
                    {
                        GameManager.Instance.isGameOver = true;
                        OnGameOver();
                    }
                }
                break;
            case 3:
                //Fuel Slider Decrese By fuelMinus
                //And Check It Is Not Less Than 0 <zero> 
                if (fuelSlider.value > 0 && GameManager.Instance.isStart)
                {
                    fuelSlider.value -= fuelMinus;
                }
                //if Fuel Finished Game Over
                if (fuelSlider.value <= 0)
                {
                    if (!GameManager.Instance.isGameOver)
                    {
                        GameManager.Instance.isGameOver = true;
                        OnGameOver();
                    }
                }
                break;
            case 4:
                //Fuel Slider Decrese By fuelMinus
                //And Check It Is Not Less Than 0 <zero> 
                if (fuelSlider.value > 0 && GameManager.Instance.isStart)
                {
                    fuelSlider.value -= fuelMinus;
                }
                // The time-out is checked first. If time and fuel run out in the same frame,
                // OnGameOver still runs only once.
                if (levelTime <= 0)
                {
                    if (!GameManager.Instance.isGameOver)
                    {
                        GameManager.Instance.isGameOver = true;
                        OnGameOver();
                    }
                }
                else if (fuelSlider.value <= 0)
                {
                    if (!GameManager.Instance.isGameOver)
                    {
                        GameManager.Instance.isGameOver = true;
                        OnGameOver();
                    }
                }
                break;
            case 5:
                //Fuel Slider Decrese By fuelMinus
                //And Check It Is Not Less Than 0 <zero> 
                if (fuelSlider.value > 0 && GameManager.Instance.isStart)
                {
                    fuelSlider.value -= fuelMinus;
                }
                if (levelTime <= 0)
                {
                    if (!GameManager.Instance.isGameOver)
                    {
                        GameManager.Instance.isGameOver = true;
                        OnGameOver();
                    }
                }
                else if (fuelSlider.value <= 0)
                {
                    if (!GameManager.Instance.isGameOver)
                    {
                        GameManager.Instance.isGameOver = true;
                        OnGameOver();
                    }
                }
                break;
            case 6:
                //Fuel Slider Decrese By fuelMinus
                //And Check It Is Not Less Than 0 <zero> 
                if (fuelSlider.value > 0 && GameManager.Instance.isStart)
                {
                    fuelSlider.value -= fuelMinus;
                }
                if (levelTime <= 0)
                {
                    if (!GameManager.Instance.isGameOver)
                    {
                        GameManager.Instance.isGameOver = true;
                        OnGameOver();
                    }
                }
                else if (fuelSlider.value <= 0)
                {
                    if (!GameManager.Instance.isGameOver)
                    {
                        GameManager.Instance.isGameOver = true;
                        OnGameOver();
                    }
                }
                break;
            default:
                break;
        }
        //Handle General-Panel UI 
        if (GameManager.Instance.isGeneral)
        {
            // While isGeneral is set, the panel shows GeneralText. StopInfo clears the flag after
            // 5 seconds.
            GeneralPanel.SetActive(true);
            GeneralText.text = GameManager.Instance.GeneralText;
            StartCoroutine(StopInfo());
        }
        else
        {
            GeneralPanel.SetActive(false);
        }
    }
    /// <summary>
    /// Waits t seconds of scaled time before completing the level.
    /// </summary>
    IEnumerator LateLevelComplete(int t)
    {
        yield return new WaitForSeconds(t);
        //Function For OnLevelComplete
        OnLevelComplete();
    }
    //Function For OnGamePause
    public void OnGamePause()
    {
        BgSound.SetActive(false);
        GameManager.Instance.isStart = false;
        map.SetActive(false);
        //Activates All Objects In Paused Dial
        pausedDial.SetActive(true);
		// Time freezes only after 1 second. OnGameResume's StopAllCoroutines cancels this freeze
		// if the player resumes sooner.
		StartCoroutine(OnLateGamePause(1,2));
    }

    //Function For OnGameOver
    public void OnGameOver()
    {
        BgSound.SetActive(false);
        GameManager.Instance.isStart = false;
        map.SetActive(false);
        // Set here too, so calling this method directly also marks the game as over.
        GameManager.Instance.isGameOver = true;
        //Activates All Objects In GameOver Dial
        GameOverDial.SetActive(true);
        StartCoroutine(OnLateGamePause(2, 2));
    }
    //Function For OnLevelComplete
    public void OnLevelComplete()
    {
        BgSound.SetActive(false);
        GameManager.Instance.isStart = false;
        map.SetActive(false);
        GameManager.Instance.isLevelComplete = true;
        if (fuelSlider.value > 50)
        {
            Preferences.Instance.Score += 1000;
        }
        else
        {
            Preferences.Instance.Score += 300;
        }
        // Level 6 is the last one. It shows the final dialog and unlocks nothing.
        if (Preferences.Instance.Level == 6)
        {
            FinalDial.SetActive(true);
            StartCoroutine(OnLateGamePause(2, 2));
        }
        else
        {
            // Progress advances only when the highest unlocked level is finished. For example,
            // with LevelUnlock 3, finishing level 2 leaves it at 3, and finishing level 3 raises
            // it to 4.
            if (Preferences.Instance.Level == Preferences.Instance.LevelUnlock)
            {
                if (Preferences.Instance.Level < 6)
                {
                    Preferences.Instance.LevelUnlock++;
                }
            }
            //Activates All Objects In LevelComplete Dial
            LevelCompleteDial.SetActive(true);
            StartCoroutine(OnLateGamePause(2, 2));
        }
    }
    //Function For OnGameResume
    public void OnGameResume()
    {
        BgSound.SetActive(true);
        GameManager.Instance.isStart = true;
        map.SetActive(true);
        Preferences.Instance.Reward = false;
        // Cancels a pending OnLateGamePause so time is not frozen again after resuming. This also
        // stops StopInfo.
        StopAllCoroutines();
        //Deactivates All Objects In Paused Dial
        pausedDial.SetActive(false);
        // Undoes the freeze applied by OnLateGamePause.
        Time.timeScale = 1;
        AudioListener.pause = false;
    }
    //Function For OnGameReplay
    public void OnGameReplay()
    {
        // Undoes the freeze of the game-over or pause dialog; in career LevelManager freezes again
        // for the story board.
        Time.timeScale = 1;
        //Reload Current Level
        Application.LoadLevel(Application.loadedLevel);
        Loading.SetActive(true);
    }
    //Function For Next-Level
    public void OnNextLevel()
    {
        //Increment In LevelNo
        Preferences.Instance.Level = Preferences.Instance.Level + 1;
        // Undoes the freeze of the level-complete dialog, as OnGameReplay does.
        Time.timeScale = 1;
        //Load Current Level
        Application.LoadLevel(Application.loadedLevel);
		Loading.SetActive(true);
    }
    //Function For MainMenu
    public void MainMenu()
    {
        //Load MainMenu
        Application.LoadLevel("MainMenu");
        Loading.SetActive(true);
    }
    /// <summary>
    /// After t seconds of scaled time, freezes the game and mutes audio, then shows an interstitial
    /// with the given sequence unless the remove-ads flag is set.
    /// </summary>
    IEnumerator OnLateGamePause(int t,int sequence)
    {
        yield return new WaitForSeconds(t);
        Time.timeScale = 0;
        AudioListener.pause = true;
        // Every ad call in these scenes is skipped when the "cts_unlock_remove_ads" flag is set.
        if (!PlayerPrefsX.GetBool("cts_unlock_remove_ads"))
        {
            ConsoliAds.Instance.ShowInterstitial(sequence);
        }
    }
    //Function To Show HelpScreen 
    public void ShowHelp()
    {
        //Make Help Screen is ACtive 
        helpScreen.SetActive(true);
    }
    //Function To Hide HelpScreen
    public void HideHelp()
    {
        //Make Help Screen is DeActive
        helpScreen.SetActive(false);
    }
    IEnumerator StopInfo()
    {
        // Uses scaled time, so these 5 seconds do not pass while the game is frozen.
        yield return new WaitForSeconds(5f);
        GameManager.Instance.isGeneral = false;
        GeneralPanel.SetActive(false);
    }
}
