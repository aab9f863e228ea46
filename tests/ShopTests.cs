/*
 * Drives the shop screen by clicks: Buy only stages packs against gold and a per-row cap,
 * ShopConfirm charges the staged gold, keeps the bullets and survives a restart, and IAP buttons
 * grant nothing unpaid.
 */
using System.Linq;
using UnityEngine.UI;
using Xunit;

public class ShopTests
{
    /// <summary>
    /// Throws a null reference when no active object matches the path.
    /// </summary>
    static string Text(string path) => Play.Find(path).GetComponent<Text>().text;

    /// <summary>
    /// A row can take another pack only while its Buy button is interactable and no Banner object
    /// is found under it.
    /// </summary>
    static bool Takes(string row) => Play.Find(row + "/Buy").GetComponent<Button>().interactable && Play.Find(row + "/Banner") == null;

    [Fact]
    public void RowsTakePacksWhileGoldAndCapAllow()
    {
        Play.Start();
        Play.Click("ShopButton");
        Assert.Equal(new[] { "50", "12", "0" }, new[] { Text("Bullet0/Value"), Text("Bullet0/Count"), Text("Bullet0/Pending") });
        Assert.Equal(7, Enumerable.Range(0, 7).Select(i => Play.Find("Bullet" + i + "/Icon").GetComponent<Image>().sprite.name).Distinct().Count());
        for (int i = 0; i < 5; i++)
        {
            Play.Click("Bullet0/Buy");
        }
        // Five pistol packs reach the row's cap of 60 and leave 250 of 500 gold: a revolver pack
        // (80) still fits, a minigun pack (400) does not.
        Assert.Equal("60", Text("Bullet0/Pending"));
        Assert.False(Takes("Bullet0"));
        Assert.True(Takes("Bullet1"));
        Assert.False(Takes("Bullet6"));
        // Buying only stages packs: the profile's gold stays at its starting 500 until confirmed.
        Assert.Equal(500, GameData.Instance.profileList[0].Gold);
    }

    [Fact]
    public void ConfirmChargesPendingGoldKeepsBulletsAndClearsPending()
    {
        string save = Play.Start();
        Play.Click("ShopButton");
        Play.Click("Bullet0/Buy");
        Play.Click("Bullet1/Buy");
        Play.Click("ShopConfirm");
        // A pistol pack (50) plus a revolver pack (80) are staged, so 500 - 130 = 370 is charged.
        Assert.Equal(370, GameData.Instance.profileList[0].Gold);
        // Right after confirming, the label is still counting down toward the new gold; one second
        // of frames lets it land on 370.
        Assert.InRange(int.Parse(Text("GoldPanel/GoldText")), 371, 499);
        Play.Seconds(1);
        Assert.Equal("370", Text("GoldPanel/GoldText"));
        Assert.Equal(new[] { 12, 6, 0, 0, 0, 0, 0 }, ShopView.Instance.bulletInfo.currentBulletNums);
        Assert.Equal("0", Text("Bullet0/Pending"));
        Assert.Equal(0, ShopView.Instance.currentSpendGold);

        Play.Start(save);
        Assert.Equal("370", Text("GoldPanel/GoldText"));
    }

    [Fact]
    public void IapButtonsShowPriceTagsAndGrantNothingUnpaid()
    {
        Play.Start();
        Play.Click("ShopButton");
        foreach (IapProduct product in GameData.Instance.iapProductList)
        {
            Assert.Equal(product.PriceTag, Text("Iap" + product.Id + "/Price"));
            Play.Click("Iap" + product.Id);
        }
        Assert.Equal(500, GameData.Instance.profileList[0].Gold);
        Assert.Equal("500", Text("GoldPanel/GoldText"));
    }
}
