/*
 * Opens the warehouse screen through Session commands and checks category filtering and unlocking
 * goods. It also covers restocking with its cost, time, queue and refusals, finishing early with
 * an ad or a gem, buying queue slots and space, discarding stock, and the promo after a third
 * shelf stocking. SaveWith builds saves with chosen gems, money and space, writing the gems key
 * too so the gem count is not reset as tampered. Goods and ShownCells read state straight from
 * Session.Data and the scene.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The warehouse: goods, restocking, queue, space and discarding.</summary>
public class WarehouseTests
{
    /// <summary>
    /// Casts the plain index to GoodsSmallType, so Goods(0) is the record of GoodsSmallType_0.
    /// </summary>
    static GoodsInfo Goods(int type)
    {
        return Session.Data.GetGoodsInfo((GoodsSmallType)type);
    }

    /// <summary>
    /// Filtered-out cells stay as children of content, so only the active ones are counted.
    /// </summary>
    static int ShownCells(Session s)
    {
        Transform content = Scene.Child(s.Root, "goodsmanagerUI/Scroll View/content").transform;
        return Enumerable.Range(0, content.childCount).Count(i => content.GetChild(i).gameObject.activeSelf);
    }

    /// <summary>A finished game saved with the given gems, money and warehouse space.</summary>
    static string SaveWith(int gems, long money, long space)
    {
        string dir = Session.Saved();
        SaveFile.Edit(dir, "zs", gems);
        // Without the matching zsp key, the edited gem count would be reset and flagged on load.
        SaveFile.Edit(dir, "zsp", GlobaleData.GetDateKey(gems, 0));
        SaveFile.Edit(dir, "money", money);
        SaveFile.Edit(dir, "ckspace", space);
        return dir;
    }

    [Fact]
    public void CategoriesAndUnlockingGoods()
    {
        using (Session s = new Session())
        {
            s.Do("call funcUI CangKuClick");
            // All 100 goods show unfiltered, and 390 of the 800 starting space is in use.
            Assert.Equal(100, ShownCells(s));
            Assert.Contains("仓库:390/800", s.Do("show goodsmanagerUI/ckSpaceText"));
            Assert.Contains("洗发水 | 等级2解锁", s.Do("show " + Session.Goods(6)));

            // Category 4 narrows the list to 10 goods and checks its toggle; ToggleClick -1
            // returns to all goods.
            s.Do("call goodsmanagerUI ToggleClick 4");
            Assert.Equal(10, ShownCells(s));
            Assert.Contains("goodsmanagerUI/classesRootNode/t4/t: [x]", s.Do("show goodsmanagerUI/classesRootNode"));

            // Unlocking soap at the start costs 2000, taking 52025 down to 50025.
            s.Do("call goodsmanagerUI ToggleClick -1", "call " + Session.Goods(4) + " ClickEvent -1");
            Assert.True(Goods(4).IsOpen);
            Assert.Equal("50025", Session.Money);
            Assert.Contains("解锁香皂", s.Do("show logTextUI"));
        }
        string dir = Session.Saved();
        // At level 3 the same unlock leaves 25, so the price depends on the level.
        SaveFile.Edit(dir, "lvl", 3);
        using (Session s = new Session(dir))
        {
            s.Do("call funcUI CangKuClick", "call " + Session.Goods(4) + " ClickEvent -1");
            Assert.True(Goods(4).IsOpen);
            Assert.Equal("25", Session.Money);
        }
    }

    [Fact]
    public void RestockCostsMoneyTakesTimeAndFillsTheStock()
    {
        using (Session s = new Session())
        {
            // The amount is lowered by 50 to restock 50 items, and the queue then shows 1 of 2.
            s.Do("call funcUI CangKuClick", "call " + Session.Goods(0) + " ClickEvent 0", "call popBox NumClickEvent -50");
            Assert.Contains("进货50件雅藏砖石 | 花费:", s.Do("show popBox/plane/des"));
            s.Do("call popBox BtnClickEvent 0");
            Assert.True(Goods(0).IsJhIng());
            Assert.Equal(50, Goods(0).JHNum);
            Assert.True(Session.Data.GetPersionMoney() < 52025);
            Assert.Contains("进货队列:1/2", s.Do("show goodsmanagerUI/jhDuiLieText"));
            // Stock stays at the starting 40 for 60 seconds and rises to 90 once the restock ends
            // by 70.
            s.Do("wait 60");
            Assert.Equal(40, Goods(0).KCNum);
            s.Do("wait 10");
            Assert.Equal(90, Goods(0).KCNum);
            Assert.False(Goods(0).IsJhIng());
        }
    }

    [Fact]
    public void RestockIsRefusedForSpaceMoneyAndAFullQueue()
    {
        // With 390 already used, the restock does not fit in 400, so it is refused and the box
        // stays open for another amount.
        using (Session s = new Session(SaveWith(0, 52025, 400)))
        {
            s.Do("call funcUI CangKuClick", "call " + Session.Goods(0) + " ClickEvent 0", "call popBox BtnClickEvent 0");
            Assert.Contains("仓库空间不足", s.Do("show logTextUI"));
            Assert.False(Goods(0).IsJhIng());
            Assert.True(s.Active("popBox"));
        }
        // 20 money cannot pay for a restock.
        using (Session s = new Session(SaveWith(0, 20, 2000)))
        {
            s.Do("call funcUI CangKuClick", "call " + Session.Goods(0) + " ClickEvent 0", "call popBox BtnClickEvent 0");
            Assert.Contains("金钱不足", s.Do("show logTextUI"));
            Assert.False(Goods(0).IsJhIng());
        }
        using (Session s = new Session(SaveWith(0, 52025, 2000)))
        {
            // Two restocks fill the default queue of 2, so a third good only gets the queue-full
            // box.
            foreach (int n in new[] { 0, 1 })
            {
                s.Do("call funcUI CangKuClick", "call " + Session.Goods(n) + " ClickEvent 0", "call popBox BtnClickEvent 0");
            }
            s.Do("call " + Session.Goods(2) + " ClickEvent 0");
            Assert.Contains("进货队列已满", s.Do("show popBox/plane/des"));
            Assert.False(Goods(2).IsJhIng());
        }
    }

    [Fact]
    public void FinishRestockEarlyWithAdOrGem()
    {
        using (Session s = new Session(SaveWith(1, 52025, 2000)))
        {
            s.Do("call funcUI CangKuClick", "call " + Session.Goods(0) + " ClickEvent 0", "call popBox BtnClickEvent 0");
            s.Do("call " + Session.Goods(0) + " ClickEvent 0");
            Assert.Contains("观看广告或花费1钻石立即完成", s.Do("show popBox/plane/des"));
            // Button 1 spends the single gem to finish the restock at once.
            s.Do("call popBox BtnClickEvent 1");
            Assert.False(Goods(0).IsJhIng());
            Assert.Equal(0, Session.Data.GetZhunshiNum());

            s.Do("call " + Session.Goods(1) + " ClickEvent 0", "call popBox BtnClickEvent 0", "call " + Session.Goods(1) + " ClickEvent 0", "call popBox BtnClickEvent 1");
            Assert.Contains("钻石不足", s.Do("show logTextUI"));
            Assert.True(Goods(1).IsJhIng());
            // With no gems left, button 0, the ad, still finishes the restock.
            s.Do("call popBox BtnClickEvent 0");
            Assert.False(Goods(1).IsJhIng());
            Assert.Contains("牙刷进货完成", s.Do("show logTextUI"));
        }
    }

    [Fact]
    public void QueueSlotCostsGems()
    {
        using (Session s = new Session(SaveWith(6, 52025, 800)))
        {
            s.Do("call funcUI CangKuClick", "call goodsmanagerUI AddJHDuiLie 0");
            // A queue slot costs 5 of the 6 gems and raises the maximum to 3; the 1 gem left
            // cannot buy another.
            Assert.Contains("需要5钻石(拥有6钻石)", s.Do("show popBox/plane/des"));
            s.Do("call popBox BtnClickEvent 0");
            Assert.Equal(3, Session.Data.GetJHDuiLieMax());
            Assert.Equal(1, Session.Data.GetZhunshiNum());
            s.Do("call goodsmanagerUI AddJHDuiLie 0", "call popBox BtnClickEvent 0");
            Assert.Equal(3, Session.Data.GetJHDuiLieMax());
            Assert.Contains("钻石不足", s.Do("show logTextUI"));
        }
    }

    [Fact]
    public void MoreSpaceCostsMoney()
    {
        using (Session s = new Session())
        {
            s.Do("call funcUI CangKuClick", "call goodsmanagerUI AddCKSpace");
            // The default offer is 550 space; asking for 5000 is clamped to 1000, which costs
            // 16000 and gives 1800.
            Assert.Contains("扩充仓库空间550 | 仓库空间:800 → 1350", s.Do("show popBox/plane/des"));
            s.Do("call popBox NumClickEvent 5000");
            Assert.Contains("popBox/numNode/numText: 1000", s.Do("show popBox"));
            s.Do("call popBox BtnClickEvent 0");
            Assert.Equal(1800, Session.Data.GetCKSpace());
            Assert.Equal((52025 - 16000).ToString(), Session.Money);
        }
    }

    [Fact]
    public void SpaceCostClampsTheAmount()
    {
        using (Session s = new Session())
        {
            long low = 5;
            long high = 99999;
            // The ref argument is clamped to 100..1000 and written back; the cost returned is for
            // the clamped 100.
            long cost = Session.Data.GetAddCKSpaceCost(ref low);
            Session.Data.GetAddCKSpaceCost(ref high);
            Assert.Equal(100, low);
            Assert.Equal(1000, high);
            Assert.Equal(1960, cost);
        }
    }

    [Fact]
    public void DiscardStock()
    {
        using (Session s = new Session())
        {
            // FunClick 1 switches the list to discarding; the box starts at the full stock of 40,
            // and lowering it by 30 discards 10, leaving 30.
            s.Do("call funcUI CangKuClick", "call goodsmanagerUI FunClick 1", "call " + Session.Goods(0) + " ClickEvent 0");
            Assert.Contains("丢弃40件雅藏砖石", s.Do("show popBox/plane/des"));
            s.Do("call popBox NumClickEvent -30", "call popBox BtnClickEvent 0");
            Assert.Equal(30, Goods(0).KCNum);
        }
    }

    [Fact]
    public void ThirdStockingShowsThePromoThatSellsEverything()
    {
        using (Session s = new Session())
        {
            // Each pass stocks shelf n from good 0, and the promo opens after the third.
            for (int n = 0; n < 3; n++)
            {
                s.Do("call " + Session.Shelf(n) + " ClickEvent -1", "call " + Session.Shelf(n) + " ClickEvent 3",
                    "call " + Session.Goods(0) + " ClickEvent 0", "call popBox BtnClickEvent 0");
            }
            Assert.Contains("推荐一款好玩的游戏", s.Do("wait 1", "show popBox/plane/des"));
            BigInteger2.BigInteger before = Session.Data.GetPersionMoney();
            // Accepting sells everything on the GoodsBigType_2 shelf for money and adds one to the
            // OuYuKaka count in ChengJiuManager.
            s.Do("call popBox BtnClickEvent 0");
            Assert.True(Session.Data.GetPersionMoney() > before);
            Assert.False(Session.Data.GetHuoJiaInfo(GoodsBigType.GoodsBigType_2).IsHaveGoods());
            Assert.Equal(1, Session.Data.ChengJiuM.GetOuYuKakaCount());
        }
    }
}
