/*
 * Drives the home scene through Play's clicks, key presses and restarts from a save, then checks
 * the UI objects, active scene, saved data and time scale that result. Most tests begin with
 * Play.Start. The reward test keeps the save path that call returns and restarts from it, which
 * proves the ad count and time stamp were written and not just held in memory. The quit test runs
 * Host.dll as a separate process, because confirming quit ends that process and its exit is what
 * the test checks.
 */
using System;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using ZendaRa;

public class HomeTests
{
    [Fact]
    public void ChapterViewShowsChaptersAndConfirmLoadsTheFight()
    {
        Play.Start();
        Play.Click("ChapterButton");
        for (int i = 1; i <= 3; i++)
        {
            Assert.Equal("Chapter" + i, Play.Find("Chapter" + i + "/Text").GetComponent<Text>().text);
            Assert.NotNull(Play.Find("Chapter" + i + "/Confirm").GetComponent<Image>().sprite);
        }
        // Only chapter 1 has no lock banner. Chapter 2 shows one, and clicking chapter 2's
        // VedioBanner removes that banner.
        Assert.Null(Play.Find("Chapter1/LockBanner"));
        Assert.NotNull(Play.Find("Chapter2/LockBanner"));
        Play.Click("Chapter2/VedioBanner");
        Assert.Null(Play.Find("Chapter2/VedioBanner"));
        Play.Click("ChapterQuit");
        Assert.Null(Play.Find("ChapterView(Clone)"));

        Play.Click("ChapterButton");
        Play.Click("Chapter1/Confirm");
        Assert.Equal("fight_1", SceneManager.GetActiveScene().name);
        // Confirming chapter 1 loads scene fight_1 and records "100" as the entered scene.
        Assert.Equal("100", CustomData.Instance.dataUnion.currEnterScene);
        Assert.True(ZendaRaFramework.Instance != null);
    }

    [Fact]
    public void ChapterQuitGoesBackOnlyWhileChapterViewIsOnTop()
    {
        Play.Start();
        Play.Click("ChapterButton");
        // Escape puts the quit dialog above the chapter view, so the ChapterQuit click that
        // follows must leave the chapter view open.
        Play.Key(KeyCode.Escape);
        Play.Click("ChapterQuit");
        Assert.NotNull(Play.Find("ChapterView(Clone)"));
        Play.Click("bg/cancel");
        Play.Click("ChapterQuit");
        Assert.Null(Play.Find("ChapterView(Clone)"));
    }

    [Fact]
    public void RewardAdCountsAWatchedAdAndCancelCloses()
    {
        string save = Play.Start();
        Play.Click("AdsButton");
        Play.Click("Button_cancel");
        Assert.Null(Play.Find("AdsRewardView(Clone)"));
        Assert.Equal(0, GameData.Instance.profileList[0].AdsCount);

        // The stamp is read before confirming, so the saved stampKey must fall between this value
        // and the stamp read after the restart.
        int before = TimeManager.Instance.TimeStamp;
        Play.Click("AdsButton");
        Play.Click("Button_confirm");
        Assert.Null(Play.Find("AdsRewardView(Clone)"));
        // Restarting from the same save shows the watched ad was persisted.
        Play.Start(save);
        Assert.Equal(1, GameData.Instance.profileList[0].AdsCount);
        Assert.InRange(PlayerPrefs.GetInt("stampKey"), before, TimeManager.Instance.TimeStamp);
    }

    [Fact]
    public void EscapeOpensQuitDialogOnceWithTimeFrozen()
    {
        Play.Start();
        Play.Key(KeyCode.Escape);
        // A second Escape while the dialog is open must not stack another dialog.
        Play.Key(KeyCode.Escape);
        Assert.NotNull(Play.Find("QuitGameView(Clone)"));
        Assert.Equal(0, Time.timeScale);
        Play.Click("bg/cancel");
        Assert.Null(Play.Find("QuitGameView(Clone)"));
        // After cancel, the home main view context is back on top of the context stack and time
        // runs again.
        Assert.IsType<HomeSceneMainViewContext>(ContextManager.Instance.PeekOrNull());
        Assert.Equal(1, Time.timeScale);
        Play.Key(KeyCode.Escape);
        Assert.NotNull(Play.Find("QuitGameView(Clone)"));
    }

    [Fact]
    public void QuitConfirmEndsTheProgram()
    {
        // Starts a separate host with a fresh save, with stdin and stdout redirected so commands
        // can be written to it.
        var start = new ProcessStartInfo("dotnet", "Host.dll " + Play.NewSave())
        {
            WorkingDirectory = AppContext.BaseDirectory, RedirectStandardInput = true, RedirectStandardOutput = true,
        };
        using Process host = Process.Start(start);
        host.StandardInput.WriteLine("esc");
        host.StandardInput.WriteLine("click bg/confirm");
        host.StandardInput.Flush();
        // Its input stays open: only the confirm can end it.
        bool ended = host.WaitForExit(30000);
        // Kills a host that did not exit within 30 s so it does not outlive the test; the
        // assertion below still fails.
        if (!ended)
        {
            host.Kill();
        }
        Assert.True(ended);
    }
}
