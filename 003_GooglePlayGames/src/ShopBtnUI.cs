/*
 * A scene singleton that initializes in-app purchasing on Awake. Its two BuyProductID overloads
 * forward to InAppPurchaser, one with a completion callback. AdPackBuyed and PackageBuffBuyed pass
 * purchase results on to the ad-pack and ad-buff UIs.
 */
using UnityEngine;
using System;
using LitJson;
using System.Numerics;

public class ShopBtnUI : SingletonMonoBehaviour<ShopBtnUI>
{
    public GameObject[] btns;
    public ShopAdPackUI adPackUI;
    public AdBuffBtnMgrUI adbuffMgrUI;

    public void AdPackBuyed()
    {
        adPackUI.Buyed();
        
    }
    void Awake()
    {
        SingletonMonoBehaviour<InAppPurchaser>.Instance.InitializePurchasing();
    }
	void Start ()
    {
        
    }

    /// <summary>
    /// This overload gives no callback, so the caller gets no completion notice from it.
    /// </summary>
    public void BuyProductID(string productId)
    {
        SingletonMonoBehaviour<InAppPurchaser>.Instance.BuyProductID( productId );
    }
    public void BuyProductID( string productId, System.Action func )
    {
        SingletonMonoBehaviour<InAppPurchaser>.Instance.BuyProductID( productId, func );
    }

    public void PackageBuffBuyed()
    {
        adbuffMgrUI.Buyed();
    }
}
