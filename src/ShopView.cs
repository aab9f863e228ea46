using System.Collections.Generic;
using UnityEngine;
using ZendaRa;
using UnityEngine.UI;

/// <summary>
/// The home screen's shop panel: seven ammunition rows whose packs are held as pending totals until
/// the confirm charges them, and one purchase button per IAP product.
/// </summary>
public class ShopView : MonoBehaviour
{
    public static ShopView Instance;
    public int currentSpendGold;
    public int[] currentBuyBullet = new int[7];
    public BulletInfo bulletInfo = new BulletInfo();
    public List<BulletBuyer> bulletBuyerList = new List<BulletBuyer>();
    public GameObject iapButtonPrefab;
    public Transform iapRoot;
    public Button confirm;
    public Button close;

    /// <summary>
    /// Runs once, from the home view's InitOnce: each row and button adds its listener here.
    /// </summary>
    public void Init()
    {
        Instance = this;
        for (int i = 0; i < bulletBuyerList.Count; i++)
        {
            bulletBuyerList[i].Init();
        }
        for (int i = 0; i < GameData.Instance.iapProductList.Count; i++)
        {
            GameObject item = Instantiate(iapButtonPrefab);
            item.name = "Iap" + GameData.Instance.iapProductList[i].Id;
            item.transform.SetParent(iapRoot, false);
            item.GetComponent<ButtonIap>().Init(GameData.Instance.iapProductList[i]);
        }
        confirm.onClick.AddListener(Confirm);
        close.onClick.AddListener(() =>
        {
            gameObject.SetActive(false);
        });
        UpdateText();
    }

    public void UpdateText()
    {
        for (int i = 0; i < bulletBuyerList.Count; i++)
        {
            bulletBuyerList[i].UpdateText();
        }
    }

    /// <summary>
    /// Charges the pending gold to profile 0 (the setter saves it), adds the pending bullets to
    /// bulletInfo and clears both totals.
    /// </summary>
    public void Confirm()
    {
        int oldGold = GameData.Instance.profileList[0].Gold;
        GameData.Instance.profileList[0].Gold -= currentSpendGold;
        for (int i = 0; i < currentBuyBullet.Length; i++)
        {
            bulletInfo.currentBulletNums[i] += currentBuyBullet[i];
            currentBuyBullet[i] = 0;
        }
        currentSpendGold = 0;
        HomeSceneMainView.instance.goldPanel.Play(oldGold, GameData.Instance.profileList[0].Gold);
        UpdateText();
    }
}
