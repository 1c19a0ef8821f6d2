/*
 * A one-time buff package that keeps its bought state in a stored flag under the product id. Buyed
 * saves that flag and then tells ShopBtnUI and AdBuffCollTimeMgr about the purchase.
 */
using UnityEngine;
using UnityEngine.UI;

public class PackageBuffUI : PackageUI
{
    public GameObject buyedbtn;
    protected override void Awake()
    {
        base.Awake();

        // The local str holds the stored value; this.str is the product id and storage key.
        string str = PlayerPrefs.GetString( this.str );

        bool isCheck = string.Equals( "BUYED", str );
        buyedbtn.SetActive( isCheck );
        btn.enabled = !isCheck;
    }
    public override void Buyed()
    {
        buyedbtn.SetActive( true );
        base.Buyed();
        btn.enabled = false;
        PlayerPrefs.SetString( str, "BUYED" );
        PlayerPrefs.Save();

        SingletonMonoBehaviour<ShopBtnUI>.Instance.PackageBuffBuyed();
        SingletonMonoBehaviour<AdBuffCollTimeMgr>.Instance.Buyed();
    }
}
