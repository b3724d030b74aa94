/*
 * Checks the main menu scene. It covers panel state on start, the ad calls, the rate prompt rule,
 * the exit dialog, help, store links, the control setting, mode selection and level locks. Each
 * test builds a Game, sometimes presetting Preferences or PlayerPrefs in the setup callback before
 * the host starts, then clicks named handlers. Ad, store and link calls are not observed directly;
 * they are checked by counting printed lines through Printed. Scene changes are read from
 * Application.loadedLevel or the active scene's name.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void OpeningTheMenuResetsThePanelsShowsTheAdsAndCountsTheVisit()
    {
        // "Tilt" is stored before start, yet "Buttons" is read back, so opening the menu resets
        // the control choice. The visit count moves from its reset value to 1.
        Game g = new Game(p => p.Controlls = "Tilt");
        Assert.True(g.Shows("mainMenu"));
        Assert.False(g.Shows("levelSelection") || g.Shows("modeSelection") || g.Shows("exitDial") || g.Shows("rateUsDial") || g.Shows("HelpScreen"));
        Assert.Equal("Buttons", Preferences.Instance.Controlls);
        Assert.Equal(1, g.Printed("ShowInterstitial 0"));
        Assert.Equal(1, g.Printed("ShowBanner 0"));
        Assert.Equal(1, Preferences.Instance.RateUs);
    }

    [Fact]
    public void TheRemoveAdsFlagKeepsEveryAdAway()
    {
        // The key is written in setup, after Preferences.Reset, so it is still set when the menu
        // starts. The start plus three clicks then print no ad line at all.
        Game g = new Game(p => PlayerPrefs.SetInt("cts_unlock_remove_ads", 1));
        g.Do("click MainMenuUI.Play", "click MainMenuUI.Help", "click MainMenuUI.CloseHelp");
        Assert.Equal(0, g.Printed("[ConsoliAds]"));
    }

    [Theory]
    [InlineData(0, 0, false)]
    [InlineData(3, 0, true)]
    [InlineData(14, 1, true)]
    [InlineData(15, 1, false)]
    public void TheRatePromptFollowsTheVisitCount(int visits, int rated, bool shown)
    {
        Game g = new Game(p => { p.RateUs = visits; p.isRate = rated; });
        Assert.Equal(shown, g.Shows("rateUsDial"));
        Assert.Equal(visits + 1, Preferences.Instance.RateUs);
    }

    [Fact]
    public void BackOrExitAsksAndYesQuits()
    {
        // Escape is held for one frame, which opens the exit dialog. The Exit button opens it too,
        // but only YesExit sets Host.quit.
        Game g = new Game().Do("key Escape");
        Assert.True(g.Shows("exitDial"));
        g.Do("click MainMenuUI.NoExit");
        Assert.False(g.Shows("exitDial"));
        g.Do("click MainMenuUI.Exit");
        Assert.True(g.Shows("exitDial"));
        Assert.False(Host.quit);
        g.Do("click MainMenuUI.YesExit");
        Assert.True(Host.quit);
    }

    [Fact]
    public void HelpHidesTheBannerAndCloseShowsIt()
    {
        Game g = new Game().Do("click MainMenuUI.Help");
        Assert.True(g.Shows("HelpScreen"));
        Assert.Equal(1, g.Printed("HideBanner"));
        g.Do("click MainMenuUI.CloseHelp");
        Assert.False(g.Shows("HelpScreen"));
        // One ShowBanner line comes from the menu start and the second from closing help.
        Assert.Equal(2, g.Printed("ShowBanner 0"));
    }

    [Fact]
    public void RatingOpensTheStoreOrAsksForAReviewAndMarksTheGameRated()
    {
        // Later closes the prompt without marking the game rated.
        Game g = new Game(p => p.RateUs = 1).Do("click MainMenuUI.RateUsLater");
        Assert.False(g.Shows("rateUsDial"));
        Assert.Equal(0, Preferences.Instance.isRate);
        g.Do("click MainMenuUI.RateUsNow");
        // The expected address is taken from ConsoliAds, so the test does not hold a copy of it.
        Assert.Equal(1, g.Printed("OpenURL " + ConsoliAds.Instance.RateUsURL()));
        Assert.Equal(1, Preferences.Instance.isRate);

        // A second fresh Game checks the menu's own rate button, which asks for an in-app review
        // instead of opening the store.
        g = new Game().Do("click MainMenuUI.RateUs");
        Assert.Equal(1, g.Printed("AskForReviewNow"));
        Assert.Equal(1, Preferences.Instance.isRate);
    }

    [Fact]
    public void MoreFunOpensTheMoreGamesAddress()
    {
        Game g = new Game().Do("click MainMenuUI.MoreFun");
        Assert.Equal(1, g.Printed("OpenURL " + ConsoliAds.Instance.MoreFunURL()));
    }

    [Fact]
    public void RemoveAdsAndRestoreGoToTheStoreWhichLeavesTheAds()
    {
        Game g = new Game().Do("click MainMenuUI.RemoveAds", "click MainMenuUI.Restore");
        Assert.Equal(1, g.Printed("BuyInAppProduct 0"));
        Assert.Equal(1, g.Printed("RestorePurchases"));
        // Buying and restoring do not switch ads off in this run, so Play still prints an
        // interstitial.
        g.Do("click MainMenuUI.Play");
        Assert.Equal(1, g.Printed("ShowInterstitial 1"));
    }

    [Fact]
    public void SettingsChooseTiltOrButtons()
    {
        Game g = new Game().Do("click MainMenuUI.Setting");
        Assert.True(g.Shows("controllSelection"));
        // Choosing a control closes the settings panel and stores the choice.
        g.Do("click MainMenuUI.TiltControll");
        Assert.False(g.Shows("controllSelection"));
        Assert.Equal("Tilt", Preferences.Instance.Controlls);
        g.Do("click MainMenuUI.Setting", "click MainMenuUI.ButtonsControlls");
        Assert.Equal("Buttons", Preferences.Instance.Controlls);
    }

    [Fact]
    public void ModesOpenLevelSelectionOrFreeCarSelection()
    {
        Game g = new Game().Do("click MainMenuUI.Play");
        Assert.True(g.Shows("modeSelection"));
        g.Do("click MainMenuUI.BackGeneral");
        Assert.False(g.Shows("modeSelection"));
        g.Do("click MainMenuUI.Play", "click MainMenuUI.CarrerMode");
        Assert.True(g.Shows("levelSelection"));
        Assert.False(g.Shows("mainMenu") || g.Shows("modeSelection"));
        Assert.Equal("Carrer", Preferences.Instance.Mode);
        g.Do("click MainMenuUI.CloseLevelSelection");
        Assert.True(g.Shows("mainMenu"));
        Assert.False(g.Shows("levelSelection"));
        // Free mode skips level selection and goes straight to build index 3.
        g.Do("click MainMenuUI.FreeMode");
        Assert.Equal(3, Application.loadedLevel);
        Assert.Equal("Free", Preferences.Instance.Mode);
    }

    [Fact]
    public void LevelSelectionLocksTheLevelsPastTheUnlockedOneAndStoresTheChoice()
    {
        // With 3 levels unlocked, buttons 1 to 3 are enabled with their lock images hidden.
        // Buttons 4 to 6 are disabled and show the "Lock" sprite.
        Game g = new Game(p => p.LevelUnlock = 3).Do("click MainMenuUI.CarrerMode");
        for (int i = 1; i <= 6; i++)
        {
            Button button = GameObject.Find("Level" + i).GetComponent<Button>();
            Image image = button.transform.FindChild("Lock").GetComponent<Image>();
            Assert.Equal(i <= 3, button.enabled);
            Assert.Equal(i > 3, image.enabled);
            Assert.Equal(i > 3, image.sprite != null && image.sprite.name == "Lock");
        }
        // Choosing level 2 stores it and loads the CarSelection scene.
        g.Do("click LevelSelection.LevelsCommon 2");
        Assert.Equal(2, Preferences.Instance.Level);
        Assert.Equal("CarSelection", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }
}
