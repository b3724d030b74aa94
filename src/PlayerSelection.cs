/*
 * Runs the car selection screen. The arrow buttons move a cursor between cars 1 and 3, and every
 * frame Update redraws the screen from that cursor: it shows the matching car model, its stat bars
 * and its locked or unlocked state, and writes the car's number to the stored player ID. Cars 2
 * and 3 are bought with score points, and a purchase sets a stored flag that Update reads on the
 * following frames. Starting play loads scene 4 asynchronously, and Update mirrors the load
 * progress in a fill image.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class PlayerSelection : MonoBehaviour {

    /// <summary>
    /// Selected car, kept between 1 and 3 by NextArrow and PrevArrow; Update turns it into the
    /// visible state each frame.
    /// </summary>
    private int count = 1;

    //Get Reference For Please Wait
    public GameObject pleaseWait;

	//Get Refference For Player Stats

	public Slider speedSlider;
	public Slider handlingSlider;
	public Slider accelerationSlider;
	public Slider brakingSlider;
    public GameObject player1;
    public GameObject player2;
    public GameObject player3;
	public GameObject NextPlayButton;
	public GameObject UnLockButton;
	public Text coinsText;
	public Text LockUnlockText;
	public GameObject Lock2;
	public GameObject Lock3;
    /// <summary>
    /// Null until NextGamePlay starts loading; Update uses it to drive the progress fill.
    /// </summary>
    private AsyncOperation async;
    public Image Fill;

    void Start()
    {
        pleaseWait.SetActive(false);
        //Store BigCar in Pref
        Preferences.Instance.PlayerID = 1;
        //Activate BigCar
        player1.SetActive(true);
        player2.SetActive(false);
        player3.SetActive(false);
        NextPlayButton.SetActive(true);
        // These are car 1's fixed stat values, and Update writes the same numbers every frame
        // while count is 1.
        speedSlider.value = 0.5f;
        handlingSlider.value = 0.6f;
        accelerationSlider.value = 0.7f;
        brakingSlider.value = 0.5f;
        LockUnlockText.gameObject.SetActive(false);
        UnLockButton.SetActive(false);
		Lock2.SetActive(false);
		Lock3.SetActive(false);
        // An interstitial is shown on entry unless the stored remove-ads flag is set.
        if (!PlayerPrefsX.GetBool("cts_unlock_remove_ads"))
        {
            ConsoliAds.Instance.ShowInterstitial(1);
        }
    }

	void Update()
	{
		coinsText.text = Preferences.Instance.Score.ToString();
        // The whole screen is rebuilt from count every frame, so a button's change to these
        // objects lasts only if this branch agrees with it; a purchase stays visible because
        // Update reads the new UnlockOne or UnlockTwo value.
        if (count == 1)
        {
            player1.SetActive(true);
            NextPlayButton.SetActive(true);
            LockUnlockText.gameObject.SetActive(false);
            // PlayerID follows the cursor, so the car shown when play starts is the one
            // PlayerActivation activates.
            Preferences.Instance.PlayerID = 1;
            player2.SetActive(false);
            player3.SetActive(false);
            speedSlider.value = 0.5f;
            handlingSlider.value = 0.6f;
            accelerationSlider.value = 0.7f;
            brakingSlider.value = 0.5f;
			UnLockButton.SetActive(false);
			Lock2.SetActive(false);
			Lock3.SetActive(false);
        }
        else if (count == 2)
        {
            player2.SetActive(true);
            Preferences.Instance.PlayerID = 2;
            player1.SetActive(false);
            player3.SetActive(false);
            speedSlider.value = 0.7f;
            handlingSlider.value = 0.8f;
            accelerationSlider.value = 0.85f;
            brakingSlider.value = 0.7f;
            // UnlockOne equal to 1 marks car 2 as bought; any other value shows the unlock button
            // and lock and hides play.
            if (Preferences.Instance.UnlockOne == 1)
            {
				UnLockButton.SetActive(false);
                NextPlayButton.SetActive(true);
				Lock2.SetActive(false);
				Lock3.SetActive(false);
            }
            else
            {
                UnLockButton.SetActive(true);
                NextPlayButton.SetActive(false);
                Lock2.SetActive(true);
                Lock3.SetActive(false);
            }
        }
        else if (count == 3)
        {
            player3.SetActive(true);
            Preferences.Instance.PlayerID = 3;
            player1.SetActive(false);
            player2.SetActive(false);
            speedSlider.value = 0.9f;
            handlingSlider.value = 0.9f;
            accelerationSlider.value = 0.85f;
            brakingSlider.value = 0.9f;
            // Car 3 follows the same rule, using UnlockTwo.
            if (Preferences.Instance.UnlockTwo == 1)
            {
				UnLockButton.SetActive(false);
                NextPlayButton.SetActive(true);
				Lock2.SetActive(false);
				Lock3.SetActive(false);
            }
            else
            {
                UnLockButton.SetActive(true);
                NextPlayButton.SetActive(false);
                Lock3.SetActive(true);
                Lock2.SetActive(false);
            }
        }
        if(async != null)
        {
            Fill.fillAmount = async.progress;
            // Unity's async load progress reaches 0.9 once loading is done and only activation
            // remains, so the bar is shown full from that point.
            if (async.progress >= 0.9f)
            {
                Fill.fillAmount = 1;
            }
        }
	}
    public void NextGamePlay()
    {
        // Overlay mode draws this canvas over the scene, so the please-wait panel covers the view
        // while the next scene loads.
        GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceOverlay;
        pleaseWait.SetActive(true);
        StartCoroutine(LevelStart());
    }

    IEnumerator LevelStart()
    {
        // Loads build index 4; yielding the operation ends the coroutine when loading completes
        // and the scene switches.
        async = Application.LoadLevelAsync(4);
        pleaseWait.SetActive(true);
        yield return async;
    }
	public void BackMainMenu()
	{
        // Makes the main menu's Start open at mode selection instead of the main panel.
        GameManager.Instance.isBackLevelSelection = true;
        Application.LoadLevel("MainMenu");
	}

    public void NextArrow()
    {
        // Stopping coroutines cancels any pending HideStatus, so the message is hidden here at
        // once instead.
        StopAllCoroutines();
        LockUnlockText.gameObject.SetActive(false);
        // The cursor stops at 3, so pressing on the last car does nothing.
        if (count != 3)
        {
            count += 1;
        }
    }
    public void PrevArrow()
    {
        StopAllCoroutines();
        LockUnlockText.gameObject.SetActive(false);
        if (count != 1)
        {
            count -= 1;
        }
    }
    public void UnLock()
    {
        // Car 2 costs 2000 points and car 3 costs 5000. With a score of 2500, buying car 2 leaves
        // 500, while buying car 3 fails and the score stays 2500. When count is 1 nothing happens.
        if (count == 2)
        {
                if (Preferences.Instance.Score >= 2000)
                {
                    Preferences.Instance.Score -= 2000;
                    Preferences.Instance.UnlockOne = 1;
                    LockUnlockText.gameObject.SetActive(true);
                    LockUnlockText.text = "New Taxi Unlocked Successfully..!";
                    LockUnlockText.color = Color.green;
                    UnLockButton.SetActive(false);
                    NextPlayButton.SetActive(true);
                    // The status message hides itself after three seconds unless an arrow press
                    // stops the coroutine first.
                    StartCoroutine(HideStatus());
                }
                else
                {
                    LockUnlockText.gameObject.SetActive(true);
                    // A failed purchase writes 0 to the flag, so Update keeps showing the car as
                    // locked.
                    Preferences.Instance.UnlockOne = 0;
                    LockUnlockText.text = "You Don't Have Enough Money.!";
                    LockUnlockText.color = Color.red;
                    UnLockButton.SetActive(true);
                    NextPlayButton.SetActive(false);
                    StartCoroutine(HideStatus());
                }

        }
		else if (count == 3)
		{
            if (Preferences.Instance.Score >= 5000)
                {
                    Preferences.Instance.Score -= 5000;
                    Preferences.Instance.UnlockTwo = 1;
                    LockUnlockText.gameObject.SetActive(true);
                    LockUnlockText.text = "New Taxi Unlocked Successfully..!";
                    LockUnlockText.color = Color.green;
                    UnLockButton.SetActive(false);
                    NextPlayButton.SetActive(true);
                StartCoroutine(HideStatus());
            }
                else 
                {
                    LockUnlockText.gameObject.SetActive(true);
                    LockUnlockText.text = "You Don't Have Enough Money.!";
                    LockUnlockText.color = Color.red;
                    UnLockButton.SetActive(true);
                    Preferences.Instance.UnlockTwo = 0;
                    NextPlayButton.SetActive(false);
                    StartCoroutine(HideStatus());
                }

			}
    }
    /// <summary>
    /// Sets the large inverted Android style for the device's native busy spinner and then starts
    /// the spinner.
    /// </summary>
    public static void StartDialog()
    {
        Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.InversedLarge);
        Handheld.StartActivityIndicator();
    }

    IEnumerator HideStatus()
    {
        yield return new WaitForSeconds(3);
        LockUnlockText.gameObject.SetActive(false);
    }
}
