/*
 * Shows one real-money currency product from a ShopGoldScript and starts its purchase on click.
 * Init sets the price text, the icon (a material's sprite for MATERIAL rewards, otherwise the
 * script's own image) and the amount granted. A click passes script.productID to ShopBtnUI without
 * a callback, so Init must run first.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Numerics;
public class ShopGoldUI : MonoBehaviour
{
    public Image image;
    public Button btn;
    public Text goldStr;
    public Text moneyStr;
    private ShopGoldScript script;


    void Awake()
    {
        btn.onClick.AddListener( () =>
        {
            OnClicked();
        } );
    }

    void OnClicked()
    {
        SingletonMonoBehaviour<ShopBtnUI>.Instance.BuyProductID( script.productID );
    }
    public void Init( ShopGoldScript _script ) {
        script = _script;
        // The price is shown with a fixed won sign in front of script.money.
        moneyStr.text = string.Format( "￦ {0}", script.money );
        if(script.rewardType == RewardType.MATERIAL)
        {
            // For material rewards the icon comes from the MaterialScript at matindex, not from
            // script.image.
            MaterialScript matScript = Singleton<ScriptMgr>.Instance.MaterialScript[script.matindex];
            image.sprite = Singleton<ScriptMgr>.Instance.GetSprite( matScript.image, SpritesType.SPRITES );

        }
        else
        {
            image.sprite = Singleton<ScriptMgr>.Instance.GetSprite( script.image, SpritesType.SPRITES );
        }
        // The shown amount is the bonus plus the base, so add 100 and gold 1000 show "+1100".
        int count = script.add + script.gold;
        goldStr.text = string.Format("+{0}", count.ToString());
    }

}
