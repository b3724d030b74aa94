/*
 * Plays career and free levels through the Game harness and checks the gameplay scene. It covers
 * which level objects and car are active, time scale and audio pause, fuel and countdown, the
 * pickup and station sequences, rewards and scene changes. Most tests start from Play.Career,
 * which enters a level with its story board already closed. Time moves forward with "wait"
 * commands and triggers fire with "enter" commands. Many wait values sit just past a delay in the
 * game, for example 2.6 seconds after a finish before the complete dialog. Changing a delay in
 * gameplay code therefore means shifting these numbers.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameplayTests
{
    static GameObject Car()
    {
        // Only finds car 1, and only while it is active. Tests that choose another car look it up
        // through PlayerActivation instead.
        return GameObject.Find("Player1");
    }

    static bool Bystander(Game g)
    {
        // True when any one of the three bystanders is active.
        return g.Shows("Person1") || g.Shows("Person2") || g.Shows("Person3");
    }

    [Fact]
    public void ACareerLevelStartsAtItsSpawnPointWithItsStoryAndTimeFrozen()
    {
        // Without closeObjective the story board stays open. The asserts below show time is held
        // at scale 0 until the board is closed.
        Game g = new Game(p => p.LevelUnlock = 6).Do("click MainMenuUI.CarrerMode", "click LevelSelection.LevelsCommon 3",
            "click PlayerSelection.NextGamePlay", "wait 0.1");
        Assert.True(g.Shows("Level3") && g.Shows("storyBoard3"));
        Assert.False(g.Shows("Level1") || g.Shows("Level2"));
        // The car is placed exactly at the level's spawn marker.
        Assert.Equal(GameObject.Find("playerSpown3").transform.position, Car().transform.position);
        Assert.Equal(0, Time.timeScale);
        g.Do("click LevelManager.closeObjective");
        Assert.False(g.Shows("storyBoard3"));
        Assert.Equal(1, Time.timeScale);
        g.Do("click LevelManager.showStory");
        Assert.True(g.Shows("storyBoard3"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void OnlyTheChosenCarDrivesAndTheCameraAndMinimapFollowIt()
    {
        // UnlockOne = 1 makes car 2 playable. TiltControll stores "Tilt" as the control choice
        // before the level loads.
        Game g = new Game(p => { p.LevelUnlock = 6; p.UnlockOne = 1; }).Do("click MainMenuUI.TiltControll",
            "click MainMenuUI.CarrerMode", "click LevelSelection.LevelsCommon 2", "click PlayerSelection.NextArrow",
            "click PlayerSelection.NextGamePlay", "wait 0.1");
        PlayerActivation cars = g.Get<PlayerActivation>();
        Assert.True(g.Shows("Player2"));
        Assert.False(g.Shows("Player1") || g.Shows("Player3"));
        Assert.Same(cars.Player2.transform, g.Get<RCCCarCamera>().playerCar);
        Assert.Same(cars.Player2, g.Get<bl_MiniMap>().m_Target);
        Assert.Equal("Level: 2", g.Get<bl_MiniMap>().LevelName);
        // Tilt is honoured on level 2. Compare LevelOneSteersByButtonsWhateverWasChosen, where
        // level 1 ignores it.
        Assert.True(cars.Player2.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer);
        g.Do("click PlayerActivation.ReleaseSpeed");
        // ReleaseSpeed clears the constraints on all three cars, including the two inactive ones.
        foreach (GameObject car in new[] { cars.Player1, cars.Player2, cars.Player3 })
        {
            Assert.Equal(RigidbodyConstraints.None, car.GetComponent<Rigidbody>().constraints);
        }
    }

    [Fact]
    public void LevelOneSteersByButtonsWhateverWasChosen()
    {
        Game g = new Game(p => p.LevelUnlock = 6).Do("click MainMenuUI.TiltControll", "click MainMenuUI.CarrerMode",
            "click LevelSelection.LevelsCommon 1", "click PlayerSelection.NextGamePlay", "wait 0.1");
        Assert.False(Car().GetComponent<RCCCarControllerV2>().useAccelerometerForSteer);
    }

    [Fact]
    public void FuelDrainsOnlyWithTheEngineOnAndEmptyFuelEndsTheGame()
    {
        // The first second runs with the engine off, and the fuel stays at 100.
        Game g = Play.Career(1).Do("wait 1");
        Slider fuel = g.Get<GameLogic>().fuelSlider;
        Assert.Equal(100, fuel.value);
        g.Do("click LevelManager.EngineStart", "wait 1");
        // One second with the engine on leaves 90 to 92, a drain of roughly 8 to 10 per second.
        // The next 11 seconds drain the remaining fuel to 0.
        Assert.InRange(fuel.value, 90, 92);
        g.Do("click LevelManager.EngineStop", "wait 1");
        Assert.InRange(fuel.value, 90, 92);
        g.Do("click LevelManager.EngineStart", "wait 11");
        Assert.Equal(0, fuel.value);
        Assert.True(g.Shows("GameOverDial"));
        // The game over dialog appears at once, but time freezes, audio pauses and the
        // interstitial prints only about 2 seconds later.
        Assert.Equal(1, Time.timeScale);
        g.Do("wait 2");
        Assert.Equal(0, Time.timeScale);
        Assert.True(AudioListener.pause);
        Assert.Equal(1, g.Printed("ShowInterstitial 2"));
    }

    [Theory]
    [InlineData(1, true, false)]
    [InlineData(2, false, false)]
    [InlineData(4, true, true)]
    public void TheCountdownShowsAndEndsTheLevelAsTheLevelSays(int level, bool shown, bool endsTheGame)
    {
        Game g = Play.Career(level).Do("wait 2");
        GameLogic logic = g.Get<GameLogic>();
        Assert.Equal(shown, g.Shows("timePanel"));
        Assert.Equal(logic.levelTime.ToString(), logic.timerText.text);
        // levelTime is cut to 1 during the run so that 1.1 seconds of waiting reaches "0" without
        // sitting through the full countdown.
        logic.levelTime = 1;
        g.Do("wait 1.1");
        Assert.Equal("0", logic.timerText.text);
        Assert.Equal(endsTheGame, g.Shows("GameOverDial"));
    }

    [Fact]
    public void PauseFreezesTimeAfterASecondAndResumeCancelsIt()
    {
        Game g = Play.Career(1).Do("click LevelManager.EngineStart", "click GameLogic.OnGamePause");
        Assert.True(g.Shows("pausedDial"));
        Assert.False(GameManager.Instance.isStart);
        // Resuming within 0.5 seconds cancels the pending freeze, so time still runs a second
        // later.
        g.Do("wait 0.5", "click GameLogic.OnGameResume", "wait 1");
        Assert.Equal(1, Time.timeScale);
        // Without a resume, the pause freezes time and audio after about one second.
        g.Do("click GameLogic.OnGamePause", "wait 1.1");
        Assert.Equal(0, Time.timeScale);
        Assert.True(AudioListener.pause);
        g.Do("click GameLogic.OnGameResume");
        Assert.False(g.Shows("pausedDial"));
        Assert.Equal(1, Time.timeScale);
        Assert.False(AudioListener.pause);
        Assert.True(GameManager.Instance.isStart);
    }

    [Fact]
    public void LevelFourShowsItsPickupsAndDropOffsInTurn()
    {
        Game g = Play.Career(4);
        Assert.True(g.Shows("StartPointOne"));
        Assert.False(g.Shows("StartPointTwo") || g.Shows("FinishPointOne") || g.Shows("FinishPointTwo") || g.Shows("manB"));
        // Entering the first pickup snaps the car to (400, 0, 100), triggers the door "Open"
        // animation and makes the car kinematic. It also swaps the pickup marker for the first
        // drop-off.
        g.Do("enter StartPointOne");
        Assert.Equal(new Vector3(400, 0, 100), Car().transform.position);
        Assert.Equal("Open", Car().GetComponent<Animator>().lastTrigger);
        Assert.True(Car().GetComponent<Rigidbody>().isKinematic);
        Assert.True(g.Shows("FinishPointOne"));
        Assert.False(g.Shows("StartPointOne"));
        // Around 1.1 seconds the fader is darkening. By 1.6 seconds the door closes and the
        // next-destination text shows. By 5.1 seconds the second pickup and manB appear, and by
        // 6.6 seconds the message panel is gone.
        g.Do("wait 1.1");
        Assert.True(g.Get<Fader>().overlay.color.a > 0);
        g.Do("wait 0.5");
        Assert.Equal("Close", Car().GetComponent<Animator>().lastTrigger);
        Assert.Equal("Now Reach At Next Destination.", GameObject.Find("GeneralText").GetComponent<Text>().text);
        g.Do("wait 3.5");
        Assert.True(g.Shows("StartPointTwo") && g.Shows("manB"));
        g.Do("wait 1.5");
        Assert.False(g.Shows("GeneralPanel"));
        // Each drop-off needs about 1.6 seconds before the next trigger counts. The last drop-off
        // opens the complete dialog within 2.6 seconds.
        g.Do("enter FinishPointOne", "wait 1.6", "enter StartPointTwo");
        Assert.True(g.Shows("FinishPointTwo"));
        g.Do("wait 1.6", "enter FinishPointTwo", "wait 2.6");
        Assert.True(g.Shows("LevelCompleteDial"));
    }

    [Theory]
    [InlineData(5, 6, "LevelCompleteDial")]
    [InlineData(6, 8, "FinalDial")]
    public void StationsShowOneByOneFiveSecondsApart(int level, int stations, string dialog)
    {
        Game g = Play.Career(level).Do("wait 4.9");
        Assert.False(g.Shows("Station1"));
        for (int i = 1; i <= stations; i++)
        {
            g.Do("wait 0.2");
            Assert.True(g.Shows("Station" + i));
            Assert.False(g.Shows("Station" + (i + 1)));
            g.Do("enter Station" + i, "wait 4.9");
        }
        Assert.True(g.Shows(dialog));
    }

    [Theory]
    [InlineData(2)]
    [InlineData(3)]
    public void OneFinishEndsLevelsTwoAndThree(int level)
    {
        // On level 3 bystanders appear 1.6 seconds after the finish and are still there at 4.1
        // seconds, when the complete dialog shows. They are gone by 4.6 seconds. Level 2 shows
        // none.
        Game g = Play.Career(level).Do("enter Finish", "wait 1.6");
        Assert.Equal(level == 3, Bystander(g));
        g.Do("wait 2.5");
        Assert.True(g.Shows("LevelCompleteDial"));
        Assert.Equal(level == 3, Bystander(g));
        g.Do("wait 0.5");
        Assert.False(Bystander(g));
    }

    [Theory]
    [InlineData(3, 4)]
    [InlineData(5, 5)]
    public void AFinishedLevelPaysAndUnlocksTheNextOnlyWhenItWasTheHighest(int unlocked, int unlockedAfter)
    {
        // The engine is never started, so the fuel is full and Score ends at exactly 1000.
        // Finishing level 3 raises LevelUnlock to 4 only when 3 was the highest unlocked level.
        // With 5 already unlocked it stays at 5.
        Game g = Play.Career(3, unlocked).Do("enter Finish", "wait 2.6");
        Assert.True(g.Shows("LevelCompleteDial"));
        Assert.Equal(1000, Preferences.Instance.Score);
        Assert.Equal(unlockedAfter, Preferences.Instance.LevelUnlock);
    }

    [Fact]
    public void AfterALevelReplayNextLevelAndMainMenuLoadTheirScenes()
    {
        // Replay reloads the same level with its story board open. Next level stores Level 4 and
        // opens level 4's story. MainMenu brings the time scale back to 1.
        Game g = Play.Career(3).Do("enter Finish", "wait 5", "click GameLogic.OnGameReplay");
        Assert.True(g.Shows("storyBoard3"));
        Assert.False(g.Shows("LevelCompleteDial"));
        g.Do("click LevelManager.closeObjective", "enter Finish", "wait 5", "click GameLogic.OnNextLevel");
        Assert.Equal(4, Preferences.Instance.Level);
        Assert.True(g.Shows("storyBoard4") && g.Shows("Level4"));
        g.Do("click GameLogic.MainMenu");
        Assert.True(g.Shows("mainMenu"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void ReplayAfterAFreeModeGameOverLetsTimeRun()
    {
        // With the engine on, 15 seconds is enough to empty the fuel and pass the 2-second freeze
        // after game over. Replay has to set the time scale back to 1 itself.
        Game g = new Game().Do("click MainMenuUI.FreeMode", "click PlayerSelection.NextGamePlay", "wait 0.1",
            "click LevelManager.EngineStart", "wait 15");
        Assert.Equal(0, Time.timeScale);
        g.Do("click GameLogic.OnGameReplay");
        Assert.False(g.Shows("GameOverDial"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void InGameHelpShowsAndHides()
    {
        Game g = Play.Career(1).Do("click GameLogic.ShowHelp");
        Assert.True(g.Shows("helpScreen"));
        g.Do("click GameLogic.HideHelp");
        Assert.False(g.Shows("helpScreen"));
    }

    [Fact]
    public void PassengersWalkWhileBoardingAndVanishWhenTheyTouchTheTaxi()
    {
        // Touching manA before the pickup only prints "solid" and leaves him in place.
        Game g = Play.Career(4).Do("enter manA");
        Assert.Equal(1, g.Printed("solid"));
        Assert.True(g.Shows("manA"));
        GameObject man = GameObject.Find("manA");
        Vector3 from = man.transform.position;
        // Half a second after the pickup he is a trigger, plays "walk" and has moved about 1 unit
        // along z. That is roughly 2 units per second.
        g.Do("enter StartPointOne", "wait 0.5");
        Assert.True(man.GetComponent<CapsuleCollider>().isTrigger);
        Assert.Equal("walk", man.GetComponent<Animation>().playing);
        Assert.InRange(man.transform.position.z - from.z, 0.9f, 1.1f);
        g.Do("enter manA");
        Assert.False(g.Shows("manA"));
    }

    [Fact]
    public void LevelOneIsFinishedOnlyAfterItsBriefing()
    {
        // No LevelUnlock is preset here. Entering Finish while the briefing is still open does
        // nothing: the marker stays and the car remains at its spawn, (100, 0, 0).
        Game g = new Game().Do("click MainMenuUI.CarrerMode", "click LevelSelection.LevelsCommon 1",
            "click PlayerSelection.NextGamePlay", "wait 0.1", "enter Finish");
        Assert.True(g.Shows("Finish"));
        Assert.Equal(new Vector3(100, 0, 0), Car().transform.position);
        // After the briefing closes, Finish moves the car to (100, 0, 300) and hides the marker.
        // The complete dialog follows within 2.6 seconds, and level 2 is unlocked.
        g.Do("click LevelManager.closeObjective", "enter Finish", "wait 2.6");
        Assert.False(g.Shows("Finish"));
        Assert.Equal(new Vector3(100, 0, 300), Car().transform.position);
        Assert.True(g.Shows("LevelCompleteDial"));
        Assert.True(GameManager.Instance.isLevelComplete);
        Assert.Equal(2, Preferences.Instance.LevelUnlock);
    }

    [Fact]
    public void ALevelFinishedWithLittleFuelLeftPays300()
    {
        // Six seconds of running engine on level 3 drains roughly half the fuel, and the reward
        // drops from 1000 to 300.
        Game g = Play.Career(3).Do("click LevelManager.EngineStart", "wait 6", "enter Finish", "wait 2.6");
        Assert.True(g.Shows("LevelCompleteDial"));
        Assert.Equal(300, Preferences.Instance.Score);
    }
}
