/*
 * Each test starts a fresh game through Play and then drives it only with the text commands a
 * player types into Host. Run plays frames of 1/60 s, key holds a key for one frame, click calls a
 * GamePlay method, and set writes a public static field. The assertions read the scene's
 * GameObjects, GamePlay's texts and statics, PlayerPrefs and the ad log. Several checks depend on
 * a delay in the game, so each run length is chosen to land just before or just after it.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The tests share static state (PlayerPrefs, GamePlay's static fields, Time): one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// GamePlay's jobs, through the scene that example/ builds and the commands a player types.
public class GamePlayTests
{
    // A new game from the given saved level, with the state that the tests share set anew.
    static Host Play(int level, bool boostPurchased = false)
    {
        // A saved Score of 1500 lets the tests see a single added point as 1501.
        PlayerPrefs.SetInt("Levels", level);
        PlayerPrefs.SetInt("Score", 1500);
        GamePlay.mission = 0;
        GamePlay.damage = GamePlay.levelUp = GamePlay.LevelCompleteTrig = GamePlay.LevelFailedTrig = false;
        collision.aho = LiftTrolly.grillReady = LiftTrolly.wheat_sell = false;
        GameDataExample.IsBoostPurchased = boostPurchased;
        Application.levelAsked = null;
        Application.quitAsked = false;
        // PlayerPrefs, these static fields and Time.timeScale all survive PlayerLoop.Clear, so a
        // previous test's pause, trigger or quit request would otherwise carry over.
        Time.timeScale = 1;
        // The Host constructor loads the scene and plays one frame, so every Start has run before
        // the test's first command.
        return new Host();
    }

    [Fact]
    public void LevelOneStartsWithItsVehicleCameraAndDirection()
    {
        Host host = Play(1);
        // 0.05 s at 1/60 s a frame rounds to 3 frames.
        host.Do("run 0.05");
        GamePlay game = host.gamePlay;
        Assert.Equal("1500", game.score.text);
        Assert.True(game.instructionPanels[0].activeSelf);
        Assert.Equal(new[] { "loading" }, game.allAdsObj.asked);
        Assert.True(game.Vehicles[0].activeSelf);
        Assert.True(game.Vehicles[0].GetComponent<RCCCarControllerV2>().engineRunning);
        Assert.True(game.cameras[0].activeSelf);
        Assert.True(game.directions[0].activeSelf);
    }

    [Fact]
    public void LaterSavedLevelSetsUpItsOwnVehicleCameraParkingsAndMarket()
    {
        // Level 9 lies in the chapter that ends at 14, which uses vehicle and camera 1 instead of
        // 0.
        Host host = Play(9);
        host.Do("run 0.05");
        GamePlay game = host.gamePlay;
        Assert.Equal(9, PlayerPrefs.GetInt("Levels"));
        Assert.True(game.Vehicles[1].activeSelf);
        Assert.False(game.Vehicles[0].activeSelf);
        Assert.True(game.cameras[1].activeSelf);
        Assert.True(game.parkings[0].activeSelf && game.parkings[1].activeSelf);
        Assert.True(game.Market.activeSelf);
        Assert.True(game.instructionPanels[7].activeSelf);
    }

    [Fact]
    public void ChapterThreeLevelsShowOnlyTheirDirectionAndPlaceTheirOwnVehicles()
    {
        Host host = Play(18);
        host.Do("run 0.05");
        // Of the nine directions, only index 8 is active for level 18.
        Assert.Equal(new[] { 8 }, Enumerable.Range(0, 9).Where(i => host.gamePlay.directions[i].activeSelf));
        host = Play(21);
        GamePlay game = host.gamePlay;
        // The spawn points are moved off the origin first, so equal positions below show that the
        // vehicles were placed on them.
        game.shoppingPosition.position = new Vector3(1, 0, 0);
        game.harvestorPosition.position = new Vector3(2, 0, 0);
        host.Do("set GamePlay.LevelFailedTrig true");
        host.Do("run 0.05");
        Assert.Equal(game.shoppingPosition.position, game.Vehicles[6].transform.position);
        Assert.Equal(game.harvestorPosition.position, game.Vehicles[5].transform.position);
    }

    [Fact]
    public void ScreenShowsTimePlayedMissionAndScore()
    {
        Host host = Play(1);
        GamePlay game = host.gamePlay;
        // 61.5 s is 3690 frames, shown as minutes and seconds: 01:01.
        host.Do("run 61.5");
        Assert.Equal("01:01", game.remTime.text);
        // A mission of 42.7 is shown as 42%, cut down rather than rounded.
        host.Do("set GamePlay.mission 42.7");
        host.Do("set collision.aho true");
        host.Do("run 0.05");
        Assert.Equal("42%", game.txtMission.text);
        Assert.All(new[] { game.score, game.levelFailedScore, game.levelUpScore }, text => Assert.Equal("1501", text.text));
        host.Do("run 3600");
        // After about 3661.55 s the text gains an hours field; the pattern accepts minute 00 or
        // 01, so exact float accumulation does not decide the result.
        Assert.Matches("^01:0[01]:[0-9][0-9]$", game.remTime.text);
    }

    [Fact]
    public void HarvestAtFullMissionCompletesTheLevelAndSetsUpTheNext()
    {
        Host host = Play(1);
        GamePlay game = host.gamePlay;
        host.Do("run 0.1");
        host.Do("set GamePlay.mission 100");
        host.Do("set collision.aho true");
        // 0.02 s rounds to one frame (1.2), in which the full mission plus a harvest completes the
        // level.
        host.Do("run 0.02");
        Assert.Equal(1501, GamePlay.Score);
        Assert.True(game.Vehicles[0].transform.FindChild("Camera").gameObject.activeSelf);
        host.Do("run 4.9");
        // About 4.92 s after completion the level is still 1; the next 0.15 s passes 5 s, when the
        // success ad is asked for and level 2 is saved and set up.
        Assert.Equal(1, PlayerPrefs.GetInt("Levels"));
        host.Do("run 0.15");
        Assert.Equal(new[] { "loading", "success" }, game.allAdsObj.asked);
        Assert.Equal(2, PlayerPrefs.GetInt("Levels"));
        Assert.True(game.Vehicles[1].activeSelf);
        Assert.True(game.cameras[1].activeSelf);
    }

    /// <summary>
    /// Levels 7 and 14 each end a chapter; 5.1 s passes the same delay, and the saved level stays
    /// unchanged.
    /// </summary>
    [Theory]
    [InlineData(7)]
    [InlineData(14)]
    public void LastLevelOfAChapterEndsTheChapter(int level)
    {
        Host host = Play(level);
        GamePlay game = host.gamePlay;
        host.Do("run 0.1");
        host.Do("set GamePlay.mission 100");
        host.Do("set collision.aho true");
        host.Do("run 5.1");
        Assert.True(game.instructionPanels[1].activeSelf);
        Assert.True(game.cameras[7].activeSelf);
        Assert.Equal(level, PlayerPrefs.GetInt("Levels"));
    }

    [Theory]
    [InlineData(1, 0)]
    [InlineData(9, 1)]
    public void FourDamagesEmptyTheBarAndFailTheLevel(int level, int vehicle)
    {
        Host host = Play(level);
        GamePlay game = host.gamePlay;
        var bar = game.progressBar;
        host.Do("run 0.1");
        // Each damage takes a quarter off the bar and moves its colour from green to yellow to
        // red.
        foreach (var (fill, colour) in new[] { (0.75f, Color.green), (0.5f, Color.yellow), (0.25f, Color.red) })
        {
            host.Do("set GamePlay.damage true");
            host.Do("run 0.02");
            Assert.Equal(fill, bar.fillAmount);
            Assert.Equal(colour, bar.color);
        }
        // The fourth damage fails the level: panel 2 opens, the bar resets to full green, and the
        // level's vehicle (0 at level 1, 1 at level 9) is frozen.
        host.Do("set GamePlay.damage true");
        host.Do("run 0.05");
        Assert.True(game.instructionPanels[2].activeSelf);
        Assert.Equal(1, bar.fillAmount);
        Assert.Equal(Color.green, bar.color);
        Assert.Equal(RigidbodyConstraints.FreezeAll, game.Vehicles[vehicle].GetComponent<Rigidbody>().constraints);
    }

    [Fact]
    public void LevelUpFreezesTheLevelsVehicle()
    {
        Host host = Play(9);
        host.Do("run 0.05");
        host.Do("set GamePlay.levelUp true");
        host.Do("run 0.02");
        Assert.Equal(RigidbodyConstraints.FreezeAll, host.gamePlay.Vehicles[1].GetComponent<Rigidbody>().constraints);
    }

    [Theory]
    [InlineData("key Escape")]
    [InlineData("click Pause")]
    public void PauseStopsTheTimerUntilResume(string pause)
    {
        Host host = Play(1);
        GamePlay game = host.gamePlay;
        host.Do("run 1.5");
        // Escape is held only for the one frame that Host plays after it; a click calls Pause
        // directly without a frame.
        host.Do(pause);
        Assert.Equal(0, Time.timeScale);
        Assert.True(game.pausePanel.activeSelf);
        string time = game.remTime.text;
        // With timeScale 0, each frame's deltaTime is 0 and scaled time stands still, so the timer
        // text must not change.
        host.Do("run 2");
        Assert.Equal(time, game.remTime.text);
        host.Do("click Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.False(game.pausePanel.activeSelf);
        host.Do("run 2");
        Assert.NotEqual(time, game.remTime.text);
    }

    [Fact]
    public void SiloPanelOpensWhenTheGrillIsReadyAndCloses()
    {
        Host host = Play(1);
        GamePlay game = host.gamePlay;
        host.Do("run 0.1");
        host.Do("set LiftTrolly.grillReady true");
        host.Do("run 0.02");
        Assert.True(game.silloPanel.activeSelf);
        // The game consumes the signal by clearing grillReady after opening the panel.
        Assert.False(LiftTrolly.grillReady);
        host.Do("click CloseSilloPanel");
        Assert.False(game.silloPanel.activeSelf);
    }

    [Fact]
    public void StartGameNextAndBackButtons()
    {
        Host host = Play(1);
        GamePlay game = host.gamePlay;
        host.Do("run 0.1");
        host.Do("click StartGame");
        Assert.False(game.instructionPanels[0].activeSelf);
        // Next saves level 2 at once and shows the exit panel.
        host.Do("click Next");
        Assert.Equal(2, PlayerPrefs.GetInt("Levels"));
        Assert.True(game.exitPanel.activeSelf);
        host.Do("click Back");
        Assert.False(game.exitPanel.activeSelf);
    }

    [Fact]
    public void RestartAsksForTheFailAdAndLoadsTheSceneAnewWithTheSavedScore()
    {
        Host host = Play(1);
        GamePlay old = host.gamePlay;
        host.Do("set collision.aho true");
        host.Do("run 0.1");
        // Restart asks LoadLevel for a number, so Host reloads the scene and Do returns true
        // instead of ending.
        Assert.True(host.Do("click Restart"));
        Assert.Equal("1501", host.gamePlay.score.text);
        // The fail ad went to the old scene's ad object, while the new scene has its own object
        // holding only its loading ad.
        Assert.Equal(new[] { "loading", "fail" }, old.allAdsObj.asked);
        Assert.NotSame(old, host.gamePlay);
        Assert.Equal(new[] { "loading" }, host.gamePlay.allAdsObj.asked);
    }

    [Fact]
    public void HomeAsksForTheMainMenuAndExitQuits()
    {
        Host host = Play(1);
        host.Do("run 0.1");
        // Home asks for the MainMenu scene by name, which Host treats as leaving the game, so Do
        // returns false.
        Assert.False(host.Do("click Home"));
        Assert.Equal("MainMenu", Application.levelAsked);
        // A fresh Play clears levelAsked, so the Exit click is judged on its own.
        host = Play(1);
        Assert.False(host.Do("click Exit"));
        Assert.True(Application.quitAsked);
    }

    [Fact]
    public void BoughtBoostAsksForNoAd()
    {
        // With the boost bought, no ad is asked for at all, not even the loading ad.
        Host host = Play(1, true);
        host.Do("run 0.1");
        GamePlay old = host.gamePlay;
        host.Do("click Restart");
        Assert.Empty(old.allAdsObj.asked);
        GameDataExample.IsBoostPurchased = false;
    }

    /// <summary>
    /// Jump is no command, convertToHHMMSS is not accepted as a button, Time without its namespace
    /// matches no type, and lots fails to convert.
    /// </summary>
    [Theory]
    [InlineData("jump")]
    [InlineData("click convertToHHMMSS")]
    [InlineData("set Time.timeScale 0")]
    [InlineData("set GamePlay.mission lots")]
    public void MistypedCommandPrintsOneLineAndGoesOn(string line)
    {
        Host host = Play(1);
        host.Do("run 0.1");
        var output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        bool goesOn = host.Do(line);
        Console.SetOut(console);
        Assert.True(goesOn);
        // A command that works also prints Show's lines, so exactly one line means Host stopped
        // after its message.
        Assert.Single(output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries));
        // The rejected commands changed neither the time scale nor the mission.
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0, GamePlay.mission);
    }
}
