/*
 * Drives the game through Session, which runs scripted commands such as wait, show, call, set,
 * focus and quit and returns the text they print. The tests cover loading, the network-time retry,
 * saving and reloading, offline earnings, tamper and speed checks, the music setting and the FPS
 * label. Session.Saved plays a game into a directory and returns it, and SaveFile.Edit changes one
 * saved value there. A new Session on that directory then loads it, so each test sees a real save
 * round trip.
 */
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Loading, entering, saving and the checks around them.</summary>
public class GameTests
{
    [Fact]
    public void NewGameStartsFromLoadingScreenWithStartingMoney()
    {
        using (Session s = new Session(enter: false))
        {
            // Eleven waits take the loading screen to 100%, after which GoToGame enters with the
            // starting 52,025 money.
            Assert.Contains("loadui/processText: 100%", s.Do("wait 11", "show loadui"));
            Assert.Contains("funcUI/top/totalMoney: 金钱:52,025", s.Do("call loadui GoToGame", "show funcUI/top"));
            Assert.True(Session.Data.GetGoodsInfo(GoodsSmallType.GoodsSmallType_90).IsOpen);

            // Runs the time comparison under a day-first culture; the finally restores the
            // previous culture so a throw does not leak en-GB into later tests.
            CultureInfo culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("en-GB");
            try
            {
                Game.Instance.NetWorkTime.CompareGameTime();
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }
    }

    [Fact]
    public void NewGamePlayedTenMinutesIsNotFlagged()
    {
        using (Session s = new Session())
        {
            // 600 seconds of ordinary play must leave the pirate level at 0 and the game running.
            s.Play(600);
            Assert.Equal(0, Session.Data.PirateLvl());
            Assert.False(Engine.HasQuit);
        }
    }

    [Fact]
    public void WithoutTimeTheRetryBoxAsksAgain()
    {
        using (Session s = new Session(enter: false, timeDown: true))
        {
            // With the time service down, the failure box shows and loading stays at 0%.
            s.Do("wait 1");
            Assert.Contains("获取网络时间失败", s.Do("show popBox/plane/des"));
            Assert.Contains("loadui/processText: 0%", s.Do("show loadui"));

            s.Time.Down = false;
            int asked = s.Time.Requests;
            // Clicking retry after the service is back must send exactly one more request and let
            // loading finish.
            s.Do("call popBox BtnClickEvent 0", "wait 11");
            Assert.Equal(asked + 1, s.Time.Requests);
            Assert.Contains("loadui/processText: 100%", s.Do("show loadui"));
        }
    }

    [Fact]
    public void SaveLoadsOnNextStartAndChangedSaveIsRefused()
    {
        string dir = Session.Saved(s =>
        {
            s.StockFirstShelf();
            // The name keeps literal braces, which must come back unchanged after reloading.
            s.Do("call funcUI EditNameClick", "set inputUI/plane/inputNode/InputField 超市{0}", "call inputUI BtnClickEvent 0", "call popBox BtnClickEvent 0");
        });
        using (Session s = new Session(dir))
        {
            Assert.True(Session.Data.GetHuoJiaInfo(GoodsBigType.GoodsBigType_0).IsOpen);
            Assert.Equal("超市{0}", Session.Data.PersonalName);
            Assert.Contains("金钱:51,", s.Do("show funcUI/top/totalMoney"));
            // Quit writes the save that the next session on this directory loads.
            s.Do("quit");
        }
        // Changing money without rehashing makes the stored hash disagree, so the load is refused
        // and the game starts fresh: starting money and the first shelf closed.
        SaveFile.Edit(dir, "money", 99999999, rehash: false);
        using (Session s = new Session(dir))
        {
            Assert.Equal("52025", Session.Money);
            Assert.False(Session.Data.GetHuoJiaInfo(GoodsBigType.GoodsBigType_0).IsOpen);
        }
    }

    [Fact]
    public void OfflineEarningsBoxPaysTheProfitAgainWithItsAd()
    {
        string dir = Session.Saved(s => s.StockFirstShelf());
        using (Session s = new Session(dir, hoursAway: 1))
        {
            // One hour away should give about 3600 seconds; the range leaves slack for time spent
            // starting up.
            Assert.InRange(Session.Data.OffLineTime, 3500, 3600);
            Assert.True(Session.Data.OffLineProfit > 0);
            Assert.Contains("离线收益", s.Do("wait 1", "show popBox/plane/title"));
            string before = Session.Money;
            s.Do("call popBox BtnClickEvent 0");
            // Button 0 pays the offline profit on top of the money held before the click.
            Assert.Equal((new BigInteger2.BigInteger(before, 10) + Session.Data.OffLineProfit).ToString(), Session.Money);
            Assert.Contains("领取离线收益成功", s.Do("show logTextUI"));
        }
    }

    [Fact]
    public void OfflineTimeIsCappedAtTwoDays()
    {
        string dir = Session.Saved();
        using (Session s = new Session(dir, hoursAway: 24 * 5))
        {
            // Five days away are capped at 172800 seconds, which is two days.
            Assert.Equal(2 * 24 * 3600, Session.Data.OffLineTime);
        }
    }

    [Fact]
    public void GameSavesEvery120SecondsOnFocusLossAndOnQuitButNotAtLoading()
    {
        using (Session s = new Session(enter: false))
        {
            // Quitting during loading must write no save.
            s.Do("wait 11", "quit");
            Assert.False(File.Exists(Path.Combine(s.Dir, "supermarket.xml")));
        }
        using (Session s = new Session())
        {
            string file = Path.Combine(s.Dir, "supermarket.xml");
            // 60 seconds is under the 120-second interval and 240 in total is past it; deleting
            // the file between steps shows that focus loss and quit each write it afresh.
            s.Play(60);
            Assert.False(File.Exists(file));
            s.Play(180);
            Assert.True(File.Exists(file));

            File.Delete(file);
            s.Do("focus false");
            Assert.True(File.Exists(file));

            File.Delete(file);
            s.Do("quit");
            Assert.True(File.Exists(file));
            Assert.True(Engine.HasQuit);
        }
    }

    [Fact]
    public void SpeedHackFlagsThePlayer()
    {
        using (Session s = new Session())
        {
            // A single 1.9-second step passes, while a 2.5-second step raises the pirate level to
            // 1.
            Engine.Step(1.9f);
            Assert.Equal(0, Session.Data.PirateLvl());
            Engine.Step(2.5f);
            Assert.Equal(1, Session.Data.PirateLvl());
        }
    }

    [Fact]
    public void ChangedProtectedValuesAreResetAndFlaggedAndTheWarningQuits()
    {
        string dir = Session.Saved(s => s.StockFirstShelf());
        // Changing zs and hjlvl without their zsp and hjlvlpro keys resets both, and the two
        // changed values give pirate level 2.
        SaveFile.Edit(dir, "zs", 5000);
        SaveFile.Edit(dir, "hjlvl", 9);
        using (Session s = new Session(dir))
        {
            Assert.Equal(0, Session.Data.GetZhunshiNum());
            Assert.Equal(1, Session.Data.GetHuoJiaInfo(GoodsBigType.GoodsBigType_0).Level);
            Assert.Equal(2, Session.Data.PirateLvl());

            // Thirty waits later the warning box appears; its button opens the URL and quits the
            // game.
            s.Do("wait 30");
            Assert.Contains("检测到数据异常", s.Do("show popBox/plane/des"));
            Assert.Contains("OpenURL: YOUR_GAME_URL", s.Log("call popBox BtnClickEvent 0"));
            Assert.True(Engine.HasQuit);
        }
    }

    [Fact]
    public void ProtectedValuesWithTheirKeysLoad()
    {
        string dir = Session.Saved(s => s.StockFirstShelf());
        SaveFile.Edit(dir, "zs", 5000);
        // GetDateKey(value, 0) yields the key that makes each edited value load as written.
        SaveFile.Edit(dir, "zsp", GlobaleData.GetDateKey(5000, 0));
        SaveFile.Edit(dir, "hjlvl", 9);
        SaveFile.Edit(dir, "hjlvlpro", GlobaleData.GetDateKey(9, 0));
        using (Session s = new Session(dir))
        {
            Assert.Equal(5000, Session.Data.GetZhunshiNum());
            Assert.Equal(9, Session.Data.GetHuoJiaInfo(GoodsBigType.GoodsBigType_0).Level);
            Assert.Equal(0, Session.Data.PirateLvl());
        }
    }

    [Fact]
    public void MusicPlaysAtLaunchAndTheSettingIsKept()
    {
        string dir = Session.NewDir();
        using (Session s = new Session(dir))
        {
            Assert.True(s.Root.transform.Find("bgmSource").GetComponent<AudioSource>().isPlaying);
            // Turning the music off must stop it now and keep it off in the second session on the
            // same directory, with the toggle unchecked.
            s.Do("call funcUI ClickFunc 5", "set setUI/bgmToggle false", "call setUI SetBGMState false");
            Assert.False(s.Root.transform.Find("bgmSource").GetComponent<AudioSource>().isPlaying);
        }
        using (Session s = new Session(dir))
        {
            Assert.False(s.Root.transform.Find("bgmSource").GetComponent<AudioSource>().isPlaying);
            Assert.Contains("setUI/bgmToggle: [ ]", s.Do("call funcUI ClickFunc 5", "show setUI"));
        }
    }

    [Fact]
    public void FpsLabelAndToastThatVanishes()
    {
        using (Session s = new Session())
        {
            // A bare show lists the FPS label drawn by the GUI.
            Assert.Contains("GUI: FPS: ", s.Do("show"));
            // Clicking the shelf raises a toast that is still shown after 2 waits and gone after
            // one more.
            s.Do("call " + Session.Shelf(0) + " ClickEvent 2");
            Assert.Contains("logTextUI/des:", s.Do("wait 2", "show logTextUI"));
            Assert.DoesNotContain("logTextUI", s.Do("wait 1", "show"));
        }
    }
}
