/*
 * Drives the free-mode car selection screen through the Game harness. Each test starts a fresh
 * game with a chosen coin count and clicks into car selection. It then presses arrows, unlock,
 * play, back or dialog buttons, and asserts on named active objects, the speed slider, stored
 * Preferences and printed lines. Engine and preference state is static and shared, so each test
 * relies on its Game constructor resetting that state before it runs.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CarSelectionTests
{
    static Game Open(int coins)
    {
        // Score is set in the setup callback, before the host starts, so the coins text already
        // shows it when the car selection scene first appears.
        return new Game(p => p.Score = coins).Do("click MainMenuUI.FreeMode");
    }

    static float Speed()
    {
        // GameObject.Find only returns active objects, so this throws a NullReferenceException if
        // the slider is hidden at the time of the call.
        return GameObject.Find("speedSlider").GetComponent<Slider>().value;
    }

    [Fact]
    public void TheArrowsShowEachCarAndALockedCarCannotBePlayed()
    {
        Game g = Open(1234);
        Assert.Equal("1234", GameObject.Find("coinsText").GetComponent<Text>().text);
        Assert.True(g.Shows("player1") && g.Shows("NextPlayButton"));
        Assert.False(g.Shows("UnLockButton"));
        // Car 1 reads 0.5 on the speed slider, car 2 reads 0.7 and car 3 reads 0.9.
        Assert.Equal(0.5f, Speed());
        g.Do("click PlayerSelection.NextArrow");
        Assert.True(g.Shows("player2") && g.Shows("UnLockButton") && g.Shows("Lock2"));
        Assert.False(g.Shows("player1") || g.Shows("NextPlayButton"));
        Assert.Equal(0.7f, Speed());
        Assert.Equal(2, Preferences.Instance.PlayerID);
        // From car 2, two more clicks still end on car 3. So Next stops at the last car instead of
        // wrapping round to car 1.
        g.Do("click PlayerSelection.NextArrow", "click PlayerSelection.NextArrow");
        Assert.True(g.Shows("player3") && g.Shows("Lock3"));
        Assert.Equal(0.9f, Speed());
        // Three Prev clicks from car 3 land on car 1 rather than wrapping, so Prev stops at the
        // first car.
        g.Do("click PlayerSelection.PrevArrow", "click PlayerSelection.PrevArrow", "click PlayerSelection.PrevArrow");
        Assert.True(g.Shows("player1"));
        Assert.Equal(1, Preferences.Instance.PlayerID);
    }

    [Fact]
    public void UnlockingCostsCoinsAndSaysSoWhenThereAreTooFew()
    {
        // Starting from 2300 coins, unlocking car 2 leaves 300, so car 2 costs 2000. The second
        // attempt, on car 3, fails with 300 coins, and Score stays unchanged.
        Game g = Open(2300).Do("click PlayerSelection.NextArrow", "click PlayerSelection.UnLock");
        Text message = GameObject.Find("LockUnlockText").GetComponent<Text>();
        Assert.Equal("New Taxi Unlocked Successfully..!", message.text);
        Assert.Equal(300, Preferences.Instance.Score);
        Assert.Equal(1, Preferences.Instance.UnlockOne);
        Assert.True(g.Shows("NextPlayButton"));
        // The unlock message hides itself a little under 3.1 seconds after it appears.
        g.Do("wait 3.1");
        Assert.False(g.Shows("LockUnlockText"));
        g.Do("click PlayerSelection.NextArrow", "click PlayerSelection.UnLock");
        Assert.Equal("You Don't Have Enough Money.!", message.text);
        Assert.Equal(300, Preferences.Instance.Score);
        Assert.Equal(0, Preferences.Instance.UnlockTwo);
        Assert.False(g.Shows("NextPlayButton"));
    }

    [Fact]
    public void PlayLoadsTheGameplaySceneWithTheProgressBarFilling()
    {
        Game g = Open(0).Do("click PlayerSelection.NextGamePlay");
        Image fill = GameObject.Find("Fill").GetComponent<Image>();
        Assert.True(g.Shows("pleaseWait"));
        Assert.Equal(RenderMode.ScreenSpaceOverlay, g.Get<Canvas>().renderMode);
        // After 0.04 s the loading bar is partway filled. After about 0.14 s in total, build index
        // 4 is the active scene.
        g.Do("wait 0.04");
        Assert.InRange(fill.fillAmount, 0.1f, 0.9f);
        g.Do("wait 0.1");
        Assert.Equal(4, Application.loadedLevel);
    }

    [Fact]
    public void BackReturnsToTheMenuOnModeSelection()
    {
        Game g = Open(0).Do("click PlayerSelection.BackMainMenu");
        Assert.True(g.Shows("modeSelection"));
        Assert.False(g.Shows("mainMenu"));
        // Printed counts lines over the whole run, so any interstitial printed during Open also
        // counts toward the two.
        Assert.Equal(2, g.Printed("ShowInterstitial 1"));
    }

    [Fact]
    public void StartDialogAsksForTheLargeSpinner()
    {
        Game g = Open(0).Do("click PlayerSelection.StartDialog");
        // The Handheld stub prints each spinner request, which is how these calls are counted
        // here.
        Assert.Equal(1, g.Printed("SetActivityIndicatorStyle InversedLarge"));
        Assert.Equal(1, g.Printed("StartActivityIndicator"));
    }
}
