/*
 * A one-time purchase package. Awake reads a stored flag under the product id and, if it says
 * "BUYED", shows the bought marker and disables the button. A click opens a confirm dialog instead
 * of going straight to purchase. On success, Buyed saves the flag so the button stays disabled on
 * later launches.
 */
using UnityEngine;

public class PackageAdUI : PackageUI
{
    public GameObject buyedbtn;
    protected override void Awake()
    {
        base.Awake();

        // The local str holds the stored value, while this.str is the product id that also serves
        // as the storage key.
        string str = PlayerPrefs.GetString( this.str );

        bool isCheck = string.Equals( "BUYED", str );
        buyedbtn.SetActive( isCheck );
        btn.enabled = !isCheck;
    }

    protected override void OnClicked()
    {
        // This override replaces the base click handling, so the base Check is not run.
        DialogDataConfirm ddc = new DialogDataConfirm(
              SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage( "보상" ),
              SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage( "기존 광고 제거구매->다이아 1천개보상" ),
              ( bool yn ) =>
              {
                  if( yn )
                  {
                      SingletonMonoBehaviour<ShopBtnUI>.Instance.BuyProductID( str, Buyed );
                  }
              }
          );
        DialogManager.Instance.Push( ddc );
    }
    public override void Buyed()
    {
        buyedbtn.SetActive( true);
        base.Buyed();
        btn.enabled = false;
        PlayerPrefs.SetString( str, "BUYED" );
        // Saving at once keeps the purchase mark if the app closes before the next automatic save.
        PlayerPrefs.Save();
    }
}
