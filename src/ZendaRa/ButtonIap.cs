/*
 * Fills a purchase button's price label from an IAP product and makes a click buy that product's
 * Id.
 */
using UnityEngine;
using ZendaRa;
using UnityEngine.UI;
namespace ZendaRa
{
    public class ButtonIap : UnityEngine.MonoBehaviour
    {
        public Text priceText;
        public void Init(IapProduct product)
        {
            if (priceText != null)
            {
                priceText.text = product.PriceTag;
            }
            Button btn = GetComponent<Button>();
            if (btn == null)
            {
                Debug.LogError("CoinButton 为空");
            }
            else
            {
                // Clearing first stops repeated Init calls from stacking purchases on one click;
                // listeners assigned in the Inspector are kept.
                btn.onClick.RemoveAllListeners();
                btn.onClick.AddListener(() =>
                {
                    PluginManager.Instance.BuyProduct(product.Id);
                });
            }

        }
    }
}
