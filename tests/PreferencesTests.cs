/*
 * Checks that values set on Preferences.Instance are read back by a newly built instance, and that
 * Reset restores the defaults for the ten checked fields.
 */
using System;
using UnityEngine;
using Xunit;

public class PreferencesTests
{
    static Preferences Restart()
    {
        PlayerPrefs.path = PlayerPrefs.path;
        // The non-public constructor yields an object separate from Instance, so its values can
        // only come from what was stored.
        return (Preferences)Activator.CreateInstance(typeof(Preferences), true);
    }

    [Fact]
    public void ProgressSurvivesARestartAndResetBringsBackTheDefaults()
    {
        new Game();
        Preferences p = Preferences.Instance;
        p.Level = 3; p.LevelUnlock = 4; p.Score = 1200; p.UnlockOne = 1; p.UnlockTwo = 1;
        p.isRate = 1; p.RateUs = 8; p.Controlls = "Tilt"; p.Mode = "Carrer"; p.PlayerID = 2;
        Preferences again = Restart();
        // The arrays are compared element by element, so both must list the fields in the same
        // order.
        Assert.Equal(new object[] { 3, 4, 1200, 1, 1, 1, 8, "Tilt", "Carrer", 2 },
            new object[] { again.Level, again.LevelUnlock, again.Score, again.UnlockOne, again.UnlockTwo, again.isRate, again.RateUs, again.Controlls, again.Mode, again.PlayerID });

        p.Reset();
        again = Restart();
        Assert.Equal(new object[] { 1, 1, 0, 0, 0, 0, 0, "", "", 1 },
            new object[] { again.Level, again.LevelUnlock, again.Score, again.UnlockOne, again.UnlockTwo, again.isRate, again.RateUs, again.Controlls, again.Mode, again.PlayerID });
    }
}
