/*
 * One shop row for buying bullets for a single weapon. Init reads the batch size, price and cap
 * from attack data. Each confirm click then adds one batch to ShopView's pending totals, but only
 * if both the gold and the cap allow it. UpdateText runs per row and works out again whether
 * another batch still fits, then sets the button and the banner to match.
 */
using UnityEngine;
using ZendaRa;
using UnityEngine.UI;
using UnityEngine.Events;

public class BulletBuyer : MonoBehaviour
{
    public int weaponIndex;//gun index
    public int bulletCount; //Quantity of bullets
    public int value;  //Price
    public int maxBroughtValue;//Purchasable max value
    public Button confirm;
    public Text valueText;
    public Text bulletCountText;
    public Text currentBulletCountText;
    public Image iconGun;//gun icon
    public GameObject hightLight;
    public GameObject banner;

    public void Init()
    {
        // Attack data is read one entry past weaponIndex, so weapon 0 reads entry 1, and the list
        // must hold at least weaponIndex + 2 entries.
        bulletCount = GameData.Instance.attackDataList[weaponIndex + 1].ProduceBulletNum;
        value = (int)GameData.Instance.attackDataList[weaponIndex + 1].Coin;
        maxBroughtValue = GameData.Instance.attackDataList[weaponIndex + 1].MaxBulletNum;
        valueText.text = string.Empty + value;
        bulletCountText.text = string.Empty + bulletCount;
        iconGun.sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[0].spriteList[weaponIndex];
        iconGun.SetNativeSize();
        confirm.onClick.AddListener(delegate
        {
            // Gold is checked against the pending spend plus this price. With 100 gold, 80 already
            // pending and a price of 30, the check is 100 >= 110, so the click is refused.
            if (GameData.Instance.profileList[0].Gold >= (ShopView.Instance.currentSpendGold + value))//gold enough
            {
                // The cap limits the pending bullets after this batch. With a cap of 60, 40
                // pending and a batch of 20, the click succeeds and pending becomes 60, so the
                // next click fails.
                if (maxBroughtValue >= (ShopView.Instance.currentBuyBullet[weaponIndex] + bulletCount))//can buy
                {
                    ShopView.Instance.currentBuyBullet[weaponIndex] += bulletCount;
                    ShopView.Instance.currentSpendGold += value;
                    ShopView.Instance.UpdateText();
                    hightLight.SetActive(true);
                }
                else
                {
                    hightLight.SetActive(false);
                }
            }
            else
            {
                Debugx.Log("Out of money");
                ShopView.Instance.UpdateText();
            }
        });
    }

    public void UpdateText()
    {
        hightLight.SetActive(false);
        currentBulletCountText.text = ShopView.Instance.currentBuyBullet[weaponIndex] + string.Empty;
        if (maxBroughtValue >= (ShopView.Instance.currentBuyBullet[weaponIndex] + bulletCount) &&
            (GameData.Instance.profileList[0].Gold >= (ShopView.Instance.currentSpendGold + value)))
        {
            confirm.interactable = true;
            banner.SetActive(false);
        }
        else
        {
            confirm.interactable = false;
            banner.SetActive(true);
        }
    }
}

public class BulletInfo
{
    public int[] currentBulletNums = new int[7];
}
