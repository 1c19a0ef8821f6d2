/*
 * Base class for real-money packages. Awake takes the Button on the same GameObject, hooks the
 * click, and keeps the price text in sync with language changes. A click calls the virtual Check
 * and, if it passes, asks ShopBtnUI to buy the product id with Buyed as the callback. Subclasses
 * must call base.Awake before they use btn.
 */
using UnityEngine;
using UnityEngine.UI;

public class PackageUI : MonoBehaviour
{
    public int money;
    public Text moneyStr;
    public string str;
    protected Button btn;

    protected virtual void Awake()
    {
        btn = GetComponent<Button>();
        btn.onClick.AddListener( () => {

            OnClicked();
        } );
        LanguageMgr.OnChangeLanguage += ChangeLanguage;
        ChangeLanguage();
       
    }
    void ChangeLanguage()
    {
        // The price shown is money passed through the shop exchange rate, refreshed on each
        // language change.
        moneyStr.text = Util.GetShopExchangeRate( money );
    }
    protected virtual bool Check()
    {
        return true;
    }
    protected virtual void OnClicked()
    {
        if( !Check() )
        {
            return;
        }
        // Buyed is passed as the callback, so rewards are granted only through the purchaser.
        SingletonMonoBehaviour<ShopBtnUI>.Instance.BuyProductID( str,Buyed );
    }
    public virtual void Buyed()
    {
        
    }

    void OnDestroy()
    {
        LanguageMgr.OnChangeLanguage -= ChangeLanguage;
    }
}
