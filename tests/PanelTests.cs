/*
 * Drives the bottom-bar panels and shops through Session host commands. It checks each result
 * twice: in what the panels show, and in the game data read through Session.Data. Each test starts
 * a game from a new data folder. Where a state is slow to reach by play, the test first saves a
 * short game with Session.Saved, edits the save with SaveFile.Edit and starts again from that
 * folder. Money is traced from the 52,025 that a new game holds.
 */
using Xunit;

/// <summary>The panels behind the bottom bar and the shops.</summary>
public class PanelTests
{
    [Fact]
    public void PartyCostsMoneyAndSettlesFameWhenItEnds()
    {
        using (Session s = new Session())
        {
            // ClickFunc 1 opens the party panel, whose cost is shown with a thousands separator as
            // 1,200.
            Assert.Contains("jiuhuiUI/jiuhuicostText: 1,200", s.Do("call funcUI ClickFunc 1", "show jiuhuiUI"));
            s.Do("call jiuhuiUI JiuHuiClick", "call popBox BtnClickEvent 0");
            // Option 0 of the confirm box starts the short party; the range 71 to 72 seconds
            // allows one tick to pass between the start and this read.
            Assert.InRange(Session.Data.GetJiuHuiTime(), 71, 72);
            Assert.Equal((52025 - 1200).ToString(), Session.Money);
            Assert.Contains("酒会中", s.Do("show jiuhuiUI"));
            // Waiting 73 seconds outlasts the party, so it settles: 10 fame is added and the panel
            // reports that last result.
            s.Do("wait 73");
            Assert.Equal(10, Session.Data.PersonShengWang);
            Assert.Contains("上次酒会获得10声望", s.Do("show jiuhuiUI"));

            // Option 1 starts the long party of about 720 seconds for the same 1,200, so 2,400 has
            // been spent in all.
            s.Do("call jiuhuiUI JiuHuiClick", "call popBox BtnClickEvent 1");
            Assert.InRange(Session.Data.GetJiuHuiTime(), 719, 720);
            Assert.Equal((52025 - 2400).ToString(), Session.Money);
        }
    }

    [Fact]
    public void CarsAndBeachesGiveFameAndDuBoOpens()
    {
        // The first session only shows that 52,025 cannot buy car 0, and it leaves no car owned.
        string dir = Session.Saved(s =>
        {
            s.Do("call funcUI ClickFunc 2", "call zichanUI/listContent/car/Panel/#0 ClickEvent", "call popBox BtnClickEvent 0");
            Assert.Contains("金钱不足", s.Do("show logTextUI"));
            Assert.False(Session.Data.IsGetCar(0));
        });
        // The edit rewrites the hash tail along with the money, so the next start loads 16,000,000
        // as a valid save.
        SaveFile.Edit(dir, "money", 16000000);
        using (Session s = new Session(dir))
        {
            // Car 1 brings 350 fame and beach 0 adds 500, for 850; the two leave exactly
            // 1,000,000, so together they cost 15,000,000.
            s.Do("call funcUI ClickFunc 2", "call zichanUI/listContent/car/Panel/#1 ClickEvent", "call popBox BtnClickEvent 0");
            Assert.True(Session.Data.IsGetCar(1));
            Assert.Equal(350, Session.Data.PersonShengWang);
            s.Do("call zichanUI/listContent/shatan/Panel/#0 ClickEvent", "call popBox BtnClickEvent 0");
            Assert.Equal(850, Session.Data.PersonShengWang);
            Assert.Contains("swtext: 声望:850", s.Do("show zichanUI"));
            Assert.Equal("1000000", Session.Money);
            string shown = s.Do("show zichanUI");
            Assert.Contains("豪车:1/8", shown);
            Assert.Contains("沙滩:1/8", shown);

            // DuBoClick 0 must leave duboUI active, which Active checks through every parent in
            // the hierarchy.
            s.Do("call zichanUI DuBoClick 0");
            Assert.True(s.Active("duboUI"));
        }
    }

    [Fact]
    public void TargetsListEveryLevel()
    {
        using (Session s = new Session())
        {
            // ClickFunc 3 lists the level targets; the test checks the first and the thirteenth
            // level and the five requirements of the first target, joined by " | ".
            string shown = s.Do("call funcUI ClickFunc 3", "show targetUI");
            Assert.Contains("/lvl: Lv.1 小卖部老板", shown);
            Assert.Contains("/lvl: Lv.13 商业帝国缔造者", shown);
            Assert.Contains("1.金钱达到20,000 | 2.声望达到10 | 3.日用百货货架达到2级 | 4.数码电器货架达到2级 | 5.仓库空间达到5000", shown);
        }
    }

    [Fact]
    public void AchievementIsClaimedOnce()
    {
        using (Session s = new Session())
        {
            // Five accepted double-speed ads complete the playads_0 achievement; the one-second
            // wait lets the game update before the achievement panel opens.
            for (int i = 0; i < 5; i++)
            {
                s.Do("call funcUI DoubleJiaSuClick", "call popBox BtnClickEvent 0");
            }
            s.Do("wait 1", "call funcUI ClickFunc 4");
            // The cell is found by the achievement's enum value, which must equal its position in
            // the list.
            string cell = "chengjiuUI/list/content/#" + (int)ChengJiuType.ChengJiuType_playads_0;
            Assert.Contains("进度:5/5", s.Do("show " + cell));
            Assert.Contains("chengjiuUI/num: 已完成:1/37", s.Do("show chengjiuUI/num"));
            // Claiming pays one gem and hides the get button; a second click on the hidden button
            // leaves the count at 1, so the reward is paid once.
            s.Do("click " + cell + "/get");
            Assert.Equal(1, Session.Data.GetZhunshiNum());
            Assert.False(s.Active(cell + "/get"));
            s.Do("click " + cell + "/get");
            Assert.Equal(1, Session.Data.GetZhunshiNum());
        }
    }

    [Fact]
    public void SettingsShowVersionAndTheCodeToolRefusesCodes()
    {
        using (Session s = new Session())
        {
            // The code tool stays hidden until the rename box is cancelled with the code word;
            // then the six-character code gets "error" and the eleven-character one is refused as
            // invalid.
            string shown = s.Do("call funcUI ClickFunc 5", "show setUI");
            Assert.Contains("setUI/version: 1.0.0", shown);
            Assert.DoesNotContain("cdk", shown);
            s.Do("call funcUI EditNameClick", "set inputUI/plane/inputNode/InputField cdkxl", "call inputUI BtnClickEvent 1");
            s.Do("set setUI/cdkNode/cdkInputfield cdk123", "call setUI CDKSureClick");
            Assert.Contains("setUI/cdkNode/cdkText: error", s.Do("show setUI"));
            s.Do("set setUI/cdkNode/cdkInputfield cdk12345678", "call setUI CDKSureClick");
            Assert.Contains("setUI/cdkNode/cdkText: 激活码无效", s.Do("show setUI"));
        }
    }

    [Fact]
    public void GemShopSellsTimedAndPermanentBuffs()
    {
        string dir = Session.Saved(s =>
        {
            // With a new game's gems the first gem-shop cell fails and logs the shortage.
            s.Do("call funcUI OtherClick", "call otherUI/cellsPlane/#0 ClickEvent");
            Assert.Contains("钻石不足", s.Do("show logTextUI"));
        });
        // Gems and their zsp key change together, since GetDateKey derives the key from the
        // amount; the count falls to 0 after cells 0 and 3, so 310 covers both exactly.
        SaveFile.Edit(dir, "zs", 310);
        SaveFile.Edit(dir, "zsp", GlobaleData.GetDateKey(310, 0));
        using (Session s = new Session(dir))
        {
            // Cell 0 starts a one-hour timed buff and raises GetkeLiuLiang from the starting 50 to
            // 150.
            s.Do("call funcUI OtherClick", "call otherUI/cellsPlane/#0 ClickEvent");
            Assert.InRange(Session.Data.GetZsTime(), 3599, 3600);
            Assert.Equal(150, Session.Data.GetkeLiuLiang());
            s.Do("call otherUI/cellsPlane/#3 ClickEvent");
            Assert.Equal(0, Session.Data.GetZhunshiNum());
            Assert.Equal(3, Session.Data.GetZhuanShiBuffRate());
            Assert.True(s.Active("otherUI/cellsPlane/#3/have"));
            Assert.False(s.Active("otherUI/cellsPlane/#3/get"));
            // With no gems left, cell 4 buys nothing and its state 1 stays 0.
            s.Do("call otherUI/cellsPlane/#4 ClickEvent");
            Assert.Equal(0, Session.Data.GetZhunshiState(1));
        }
    }

    [Fact]
    public void PurchaseShowsTheKeyAndRefusesAWrongCode()
    {
        using (Session s = new Session())
        {
            // The purchase button opens a box whose third button offers 50 ad-free uses; option 0
            // then opens removeadsui with an eight-digit key.
            Assert.Contains("popBox/plane/btnlist/2/Text: 50次免广告", s.Do("click funcUI/buycellBtn", "show popBox"));
            string shown = s.Do("call popBox BtnClickEvent 0", "show removeadsui");
            Assert.Contains("购买100钻石，价格6元", shown);
            Assert.Matches("removeadsui/plane/key: [0-9]{8}", shown);
            // A wrong code logs an error, keeps the panel open and pays no gems.
            s.Do("set removeadsui/plane/inputNode/InputField 12345678", "call removeadsui BtnClickEvent 0");
            Assert.Contains("激活码错误", s.Do("show logTextUI"));
            Assert.True(s.Active("removeadsui"));
            Assert.Equal(0, Session.Data.GetZhunshiNum());
        }
    }

    [Fact]
    public void OtherGamesListOpensTheStoreLink()
    {
        using (Session s = new Session())
        {
            // InitInfo fills the list, and cells #1 to #11 are checked by name; a cell's click
            // shows up only on standard error, which Log captures.
            string shown = s.Do("call othergame InitInfo", "show othergame");
            Assert.Contains("othergame/#1/name: 空间想象力", shown);
            Assert.Contains("othergame/#11/name: 数字谜题", shown);
            Assert.Contains("OpenURL: https://www.taptap.com/app/185818", s.Log("call othergame/#1 ClickEvent"));
        }
    }
}
