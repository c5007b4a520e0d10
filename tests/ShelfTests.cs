/*
 * Drives the main screen's shelves, top-bar buttons and level targets through Session host
 * commands, and checks them in the game data and on screen. Some states are slow to reach in a new
 * game. For these, a test saves a short game with Session.Saved, edits the save through SaveFile
 * and starts a second session from that folder. Every edit rewrites the hash tail, so the game
 * still loads the save. FirstTargetSave builds on this to write a save that meets the first level
 * target except for one chosen requirement.
 */
using Xunit;

/// <summary>The main screen: shelves, levels and the buttons of the top bar.</summary>
public class ShelfTests
{
    /// <summary>
    /// The info is looked up again on each read, so it shows the shelf as it is after the latest
    /// command.
    /// </summary>
    static HuoJiaInfo Shelf0 { get { return Session.Data.GetHuoJiaInfo(GoodsBigType.GoodsBigType_0); } }

    [Fact]
    public void StockedShelfSellsAndMoneyRises()
    {
        using (Session s = new Session())
        {
            string top = s.Do("show funcUI/top");
            Assert.Contains("funcUI/top/keliuliang: 客流量:50人/分钟", top);
            Assert.Contains("funcUI/top/level: Lv.0 摆摊小贩", top);
            // Unlocking and stocking shelf 0 costs 500, which takes 52,025 down to 51,525.
            s.StockFirstShelf();
            Assert.Equal("51525", Session.Money);
            Assert.Contains("商品:雅藏砖石", s.Do("show " + Session.Shelf(0)));
            // Thirty seconds of sales from the shelf must lift money above 51,525.
            s.Do("wait 30");
            Assert.True(Session.Data.GetPersionMoney() > 51525);
            Assert.Contains("数量:", s.Do("show " + Session.Shelf(0) + "/Image/goodsnum"));
        }
    }

    [Fact]
    public void ShelfUnlockHotAndRemoveGoods()
    {
        using (Session s = new Session())
        {
            Assert.Contains("解锁日用百货", s.Do("show " + Session.Shelf(0)));
            s.StockFirstShelf();
            Assert.True(Shelf0.IsOpen);
            Assert.Contains("解锁数码电器", s.Do("show " + Session.Shelf(1)));

            // The ClickEvent argument picks the action: -1 unlocks, 0 upgrades, 1 removes the
            // goods, 2 marks the shelf hot and 3 opens stocking.
            s.Do("call " + Session.Shelf(0) + " ClickEvent 2");
            Assert.True(Shelf0.IsHot);
            // Only one shelf may be hot at a time, so marking the newly unlocked shelf 1 is
            // refused with a log message.
            s.Do("call " + Session.Shelf(1) + " ClickEvent -1", "call " + Session.Shelf(1) + " ClickEvent 2");
            Assert.Contains("已经有其他货架在热销中", s.Do("show logTextUI"));

            GoodsInfo goods = Session.Data.GetGoodsInfo(GoodsSmallType.GoodsSmallType_0);
            long kc = goods.KCNum;
            // Removing the goods returns them to stock, which raises KCNum, and it also clears the
            // hot mark.
            s.Do("call " + Session.Shelf(0) + " ClickEvent 1", "call popBox BtnClickEvent 0");
            Assert.False(Shelf0.IsHaveGoods());
            Assert.False(Shelf0.IsHot);
            Assert.True(kc < goods.KCNum);
        }
    }

    [Fact]
    public void UpgradeWithAdTakesATenthOfTheTime()
    {
        using (Session s = new Session())
        {
            s.StockFirstShelf();
            // A plain upgrade is unfinished at 50 seconds and done by 61 in the next test, which
            // fits 60 seconds; the ad option shows a tenth of that, 6 seconds.
            Assert.Contains("观看广告减少90%时间:00:00:06", s.Do("call " + Session.Shelf(0) + " ClickEvent 0", "show popBox/plane/des"));
            long before = long.Parse(Session.Money);
            s.Do("call popBox BtnClickEvent 0");
            // The spend is checked as a drop of 450 to 500 from the money read just before.
            Assert.InRange(long.Parse(Session.Money), before - 500, before - 450);
            Assert.True(Shelf0.IsUpgradeIng());
            Assert.Contains("升级中", s.Do("show " + Session.Shelf(0) + "/func/sj"));
            // Seven seconds outlast the 6-second upgrade, which leaves the shelf at level 2 with
            // 240 space.
            s.Do("wait 7");
            Assert.Equal(2, Shelf0.Level);
            Assert.Equal(240, Shelf0.GetSpace());
        }
    }

    [Fact]
    public void NormalUpgradeRunsItsFullTimeAndNeedsMoney()
    {
        string dir = Session.Saved(s =>
        {
            s.StockFirstShelf();
            // Option 1 is the upgrade without an ad, so it runs its full time.
            s.Do("call " + Session.Shelf(0) + " ClickEvent 0", "call popBox BtnClickEvent 1", "wait 50");
            Assert.Equal(1, Shelf0.Level);
            s.Do("wait 11");
            Assert.Equal(2, Shelf0.Level);
        });
        // At 300 money the upgrade is refused on the second start, and no upgrade begins.
        SaveFile.Edit(dir, "money", 300);
        using (Session s = new Session(dir))
        {
            s.Do("call " + Session.Shelf(0) + " ClickEvent 0", "call popBox BtnClickEvent 1");
            Assert.False(Shelf0.IsUpgradeIng());
            Assert.Contains("金钱不足", s.Do("show logTextUI"));
        }
    }

    [Fact]
    public void OneClickUpgradeFromLevelThree()
    {
        string dir = Session.Saved(s =>
        {
            s.StockFirstShelf();
            s.Do("call " + Session.Shelf(1) + " ClickEvent -1");
            // Before the edit the personal level is too low for the one-click button to show.
            Assert.False(s.Active("funcUI/yijiansjBtn"));
        });
        SaveFile.Edit(dir, "lvl", 3);
        using (Session s = new Session(dir))
        {
            Assert.True(s.Active("funcUI/yijiansjBtn"));
            // Option 1 upgrades every open shelf: shelves 0 and 1 start, and shelf 2, never
            // unlocked, does not.
            s.Do("call funcUI YiJianClick", "call popBox BtnClickEvent 1");
            Assert.True(Shelf0.IsUpgradeIng());
            Assert.True(Session.Data.GetHuoJiaInfo(GoodsBigType.GoodsBigType_1).IsUpgradeIng());
            Assert.False(Session.Data.GetHuoJiaInfo(GoodsBigType.GoodsBigType_2).IsUpgradeIng());
        }
    }

    /// <summary>Writes a save that meets the first target except for the named requirement.</summary>
    static string FirstTargetSave(string missing)
    {
        string dir = Session.Saved(s =>
        {
            s.StockFirstShelf();
            s.Do("call " + Session.Shelf(1) + " ClickEvent -1");
        });
        // Shelf levels are edited in the raw text because each shelf's hjlvlpro key is derived
        // from its level and type by GetDateKey. The level and the key must change together, or
        // the save would hold a level that no longer matches its key.
        string xml = SaveFile.Read(dir);
        foreach (int type in new[] { 0, 1 })
        {
            // Both shelves go to level 2, except that shelf 1 stays at 1 when the shelf
            // requirement is the one to miss; the 20,000 money requirement is already met by the
            // starting cash.
            int lvl = missing == "shelf" && type == 1 ? 1 : 2;
            xml = xml.Replace("type=\"" + type + "\" isopen=\"1\" hjlvl=\"1\"", "type=\"" + type + "\" isopen=\"1\" hjlvl=\"" + lvl + "\"")
                .Replace("hjlvlpro=\"" + GlobaleData.GetDateKey(1, type) + "\"", "hjlvlpro=\"" + GlobaleData.GetDateKey(lvl, type) + "\"");
        }
        // Write with its default rehash gives the edited body a new tail, so the edited levels
        // load.
        SaveFile.Write(dir, xml);
        SaveFile.Edit(dir, "ckspace", missing == "space" ? 4999 : 5000);
        // Fame and its swp key change together, as the shelf levels do; 9 is one short of the 10
        // required.
        int sw = missing == "fame" ? 9 : 10;
        SaveFile.Edit(dir, "sw", sw);
        SaveFile.Edit(dir, "swp", GlobaleData.GetDateKey(sw, 0));
        return dir;
    }

    [Fact]
    public void MeetingTheTargetLevelsUpAndDoublesMoney()
    {
        using (Session s = new Session(FirstTargetSave("nothing")))
        {
            // One second is enough for the level check to run and pop up its congratulation box.
            Assert.Contains("恭喜成为小卖部老板", s.Do("wait 1", "show popBox/plane/des"));
            Assert.Equal(PersonalLvl.PersonalLvl_1, Session.Data.PersonLvl);
            // Money above 100,000 fits the roughly 51,525 held being doubled.
            Assert.True(Session.Data.GetPersionMoney() > 100000);
            Assert.Contains("Lv.1 小卖部老板", s.Do("call popBox BtnClickEvent 0", "show funcUI/top/level"));
        }
    }

    [Theory]
    [InlineData("shelf")]
    [InlineData("space")]
    [InlineData("fame")]
    public void EachTargetRequirementHoldsTheLevel(string missing)
    {
        using (Session s = new Session(FirstTargetSave(missing)))
        {
            s.Do("wait 2");
            // With any single requirement missing, the level stays at 0 even after the check has
            // had two seconds to run.
            Assert.Equal(PersonalLvl.PersonalLvl_0, Session.Data.PersonLvl);
        }
    }

    [Fact]
    public void DoubleSpeedAddsAnHourUpToFive()
    {
        using (Session s = new Session())
        {
            // Each accepted ad adds one hour; the lower end of the range allows a few seconds to
            // tick off.
            s.Do("call funcUI DoubleJiaSuClick", "call popBox BtnClickEvent 0");
            Assert.InRange(Session.Data.GetDoubleJiaSuTime(), 3590, 3600);
            Assert.Contains("加速中", s.Do("wait 1", "show funcUI/top/jiasu"));
            // While the speed-up runs, the top bar shows the flow as 2 * 50.
            Assert.Contains("2 * 50人/分钟", s.Do("show funcUI/top/keliuliang"));
            // Six more ads would make seven hours, but the time is capped at 18,000 seconds, which
            // is five hours.
            for (int i = 0; i < 6; i++)
            {
                s.Do("call funcUI DoubleJiaSuClick", "call popBox BtnClickEvent 0");
            }
            Assert.InRange(Session.Data.GetDoubleJiaSuTime(), 17990, 18000);
        }
    }

    [Fact]
    public void ReliefFundOnlyAtFiveThousandOrLess()
    {
        // A new game's 52,025 is too much money for the relief button to show.
        string dir = Session.Saved(s => Assert.False(s.Active("funcUI/jiujibtn")));
        SaveFile.Edit(dir, "money", 5000);
        using (Session s = new Session(dir))
        {
            Assert.True(s.Active("funcUI/jiujibtn"));
            // The fund's confirm box has no amount text; accepting raises 5,000 to 10,000 and
            // counts one claim, after which the button hides.
            Assert.DoesNotContain("numText", s.Do("call funcUI AddJiuJJinClick", "show popBox"));
            s.Do("call popBox BtnClickEvent 0");
            Assert.Equal("10000", Session.Money);
            Assert.Equal(1, Session.Data.GetJiuJijinCount());
            Assert.False(s.Active("funcUI/jiujibtn"));
        }
    }

    [Fact]
    public void SignInOnceADayWithAndWithoutAd()
    {
        string dir = Session.Saved(s =>
        {
            // The sign-in box opens by itself within 25 seconds and offers 2,080 with the ad
            // option selected.
            s.Do("wait 25");
            Assert.Contains("signinUI/moenyNode/text: 2,080", s.Do("show signinUI"));
            s.Do("call signinUI SureClick");
            Assert.Equal((52025 + 2080).ToString(), Session.Money);
            // Signing in with the ad also pays 3 gems, and the button then stays hidden for the
            // rest of the day.
            Assert.Equal(3, Session.Data.GetZhunshiNum());
            Assert.False(Session.Data.IsCanSignIn());
            s.Do("call funcUI SignInClick", "wait 1");
            Assert.False(s.Active("signinUI"));
            Assert.False(s.Active("funcUI/signinbtn"));
        });
        // Clearing sign lets the second start sign in again.
        SaveFile.Edit(dir, "sign", 0);
        using (Session s = new Session(dir))
        {
            string before = Session.Money;
            // With the ad option unticked, sign-in pays 416, a fifth of 2,080, and adds no gems,
            // since the count stays at 3.
            s.Do("call funcUI SignInClick", "set signinUI/isSelAdsNode false", "call signinUI IsSelPlayAds false", "call signinUI SureClick");
            Assert.Equal((long.Parse(before) + 416).ToString(), Session.Money);
            Assert.Equal(3, Session.Data.GetZhunshiNum());
        }
    }

    [Fact]
    public void RenameFiltersTheNameAndWaitsForTheAd()
    {
        using (Session s = new Session())
        {
            // The current name is shown in brackets until RandomName replaces it.
            Assert.Contains("[赚钱养家]", s.Do("call funcUI EditNameClick", "show inputUI"));
            Assert.DoesNotContain("[赚钱养家]", s.Do("call inputUI RandomName", "show inputUI"));
            // Option 0 renames after an ad, so the name does not change until the ad's box is
            // accepted. The word filter then replaces each character of the listed word with "*".
            s.Do("set inputUI/plane/inputNode/InputField shit超市", "call inputUI BtnClickEvent 0");
            Assert.Equal("赚钱养家", Session.Data.PersonalName);
            s.Do("call popBox BtnClickEvent 0");
            Assert.Equal("****超市", Session.Data.PersonalName);
            Assert.Contains("****超市爷", s.Do("show funcUI/top/hotel"));
            Assert.False(s.Active("inputUI"));
            // The rename is counted once toward achievements.
            Assert.Equal(1, Session.Data.ChengJiuM.GetEditNameCount());
        }
    }

    [Fact]
    public void CancellingWithTheCodeWordShowsTheCodeTool()
    {
        using (Session s = new Session())
        {
            s.Do("call funcUI ClickFunc 5");
            Assert.False(s.Active("setUI/cdkNode"));
            // Cancelling the rename box with the text cdkxl closes it and reveals setUI's code
            // tool instead of renaming.
            s.Do("call funcUI EditNameClick", "set inputUI/plane/inputNode/InputField cdkxl", "call inputUI BtnClickEvent 1");
            Assert.False(s.Active("inputUI"));
            Assert.True(s.Active("setUI/cdkNode"));
        }
    }

    [Fact]
    public void AdRewardEventPaysWithItsAd()
    {
        using (Session s = new Session())
        {
            // After the sign-in box is closed, 80 more seconds bring up the ad reward box, whose
            // description shows a range with "~".
            s.Do("wait 25", "call signinUI CloseClick", "wait 80");
            Assert.Contains("~", s.Do("show popBox/plane/des"));
            BigInteger2.BigInteger before = Session.Data.GetPersionMoney();
            s.Do("call popBox BtnClickEvent 0");
            Assert.True(Session.Data.GetPersionMoney() > before);
            Assert.False(s.Active("popBox"));
            Assert.Contains("获得金钱", s.Do("show logTextUI"));
        }
    }

    [Fact]
    public void IdleModeQuitsAndTheNextStartRestocksWhileAway()
    {
        string dir = Session.NewDir();
        using (Session s = new Session(dir))
        {
            s.StockFirstShelf();
            // Confirming idle mode starts a 3-second countdown, after which the engine quits.
            s.Do("call funcUI GuaJiClick", "call guajiUI SureClick");
            Assert.Contains("3秒后进入挂机", s.Do("show guajiUI"));
            s.Do("wait 5");
            Assert.True(UnityEngine.Engine.HasQuit);
        }
        // The next start from the same folder runs its time source 3 hours ahead. That gives 3
        // automatic restocks, 120 goods in all, and leaves the ad idle flag off.
        using (Session s = new Session(dir, hoursAway: 3))
        {
            Assert.Equal(3, Session.Data.AutoGoodsSJCount);
            Assert.Contains("自动上架3次，共120件商品", s.Do("wait 1", "show popBox/plane/des"));
            Assert.False(Session.Data.IsAdsGuaJi());
        }
    }
}
