/*
 * Connects Unity IAP to the game's shop and reward code. InitializePurchasing registers seven
 * fixed consumable IDs plus the productID of every entry in three shop lists, each under the same
 * ID for the Apple and Google stores, and then starts asynchronous initialization with this object
 * as the listener. OnInitialized keeps the controller and extension provider in static fields,
 * which IsInitialized checks before any purchase or restore. A purchase started by BuyProductID
 * comes back through ProcessPurchase, which passes the product ID to OnBuyItem to grant rewards,
 * save PlayerPrefs and call UpdateShop. The optional callback is shared by both overload pairs and
 * stays set until one of them stores another.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using BackEnd;

public class InAppPurchaser : SingletonMonoBehaviour<InAppPurchaser>, IStoreListener
{
    /// <summary>
    /// Static, so the initialized state is shared by every instance; these are assigned only in
    /// OnInitialized.
    /// </summary>
    private static IStoreController storeController;
    private static IExtensionProvider extensionProvider;

    public const string adpack = "adpack";
    public const string packagead = "packagead";
    public const string packagebuff = "packagebuff";
    public const string packagegold = "packagegold";
    public const string packagedia = "packagedia";
    public const string packagereinforcement = "packagereinforcement";
    public const string packagepet = "packagepet";

    /// <summary>
    /// OnBuyItem runs this for packagead and the five package IDs; the other IDs never call it.
    /// </summary>
    private Action func;

    private void Awake()
    {
        // Keeps the listener alive across scene loads, so store callbacks that arrive later still
        // reach it.
        DontDestroyOnLoad(this);
    }

    private bool IsInitialized()
    {
        return storeController != null && extensionProvider != null;
    }

    public void InitializePurchasing()
    {
        // The guard only becomes true once OnInitialized has run, so a second call made before
        // that starts another initialization.
        if (IsInitialized())
            return;

        var module = StandardPurchasingModule.Instance();
        var builder = ConfigurationBuilder.Instance(module);

        // Consumable type lets the store sell the same ID any number of times.
        builder.AddProduct(adpack, ProductType.Consumable, new IDs { { adpack, AppleAppStore.Name }, { adpack, GooglePlay.Name } });
        builder.AddProduct(packagead, ProductType.Consumable, new IDs { { packagead, AppleAppStore.Name }, { packagead, GooglePlay.Name } });
        builder.AddProduct(packagebuff, ProductType.Consumable, new IDs { { packagebuff, AppleAppStore.Name }, { packagebuff, GooglePlay.Name } });
        builder.AddProduct(packagegold, ProductType.Consumable, new IDs { { packagegold, AppleAppStore.Name }, { packagegold, GooglePlay.Name } });
        builder.AddProduct(packagedia, ProductType.Consumable, new IDs { { packagedia, AppleAppStore.Name }, { packagedia, GooglePlay.Name } });
        builder.AddProduct(packagereinforcement, ProductType.Consumable, new IDs { { packagereinforcement, AppleAppStore.Name }, { packagereinforcement, GooglePlay.Name } });
        builder.AddProduct(packagepet, ProductType.Consumable, new IDs { { packagepet, AppleAppStore.Name }, { packagepet, GooglePlay.Name } });

        ScriptMgr scriptMgr = ScriptMgr.Instance;
        // The three shop lists are read only after LoadShop has been called.
        scriptMgr.LoadShop();

        List<ShopGoldScript> dscript = scriptMgr.ShopDiaScript;
        for (int i = 0; i < dscript.Count; i++)
        {
            ShopGoldScript shopData = dscript[i];
            string productID = shopData.productID;
            builder.AddProduct(productID, ProductType.Consumable, new IDs { { productID, AppleAppStore.Name }, { productID, GooglePlay.Name } });
        }

        dscript = scriptMgr.ShopReinforcementScript;

        for (int i = 0; i < dscript.Count; i++)
        {
            ShopGoldScript shopData = dscript[i];
            string productID = shopData.productID;
            builder.AddProduct(productID, ProductType.Consumable, new IDs { { productID, AppleAppStore.Name }, { productID, GooglePlay.Name } });
        }

        dscript = scriptMgr.ShopMatScript;

        for (int i = 0; i < dscript.Count; i++)
        {
            ShopGoldScript shopData = dscript[i];
            string productID = shopData.productID;
            builder.AddProduct(productID, ProductType.Consumable, new IDs { { productID, AppleAppStore.Name }, { productID, GooglePlay.Name } });
        }

        // The result arrives later in OnInitialized or OnInitializeFailed. Until then,
        // BuyProductID and RestorePurchase only log a failure.
        UnityPurchasing.Initialize(this, builder);
    }

    public void BuyProductID(string productId, Action _func)
    {
        // Stored before the purchase starts, so OnBuyItem can run it when ProcessPurchase arrives
        // later.
        func = _func;
        BuyProductID(productId);
    }

    public void BuyProductID(string productId)
    {
        try
        {
            if (IsInitialized())
            {
                // WithID finds only IDs registered in InitializePurchasing. If nothing is found,
                // or the product is unavailable, only a log line results.
                Product product = storeController.products.WithID(productId);

                if (product != null && product.availableToPurchase)
                {
                    Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));

                    // This returns immediately. The outcome comes later through ProcessPurchase on
                    // success or OnPurchaseFailed on failure.
                    storeController.InitiatePurchase(product);
                }
                else
                {
                    Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                }
            }
            else
            {
                Debug.Log("BuyProductID FAIL. Not initialized.");
            }
        }
        catch (Exception e)
        {
            // The exception is logged and not rethrown, so the caller gets no signal and the
            // stored callback does not run.
            Debug.Log("BuyProductID: FAIL. Exception during purchase. " + e);
        }
    }

    public void RestorePurchase()
    {
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // Only Apple player platforms request a restore; every other platform just logs.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");

            var apple = extensionProvider.GetExtension<IAppleExtensions>();
            apple.RestoreTransactions((result) =>
            {
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    public void OnInitialized(IStoreController sc, IExtensionProvider ep)
    {
        Debug.Log("OnInitialized : PASS");

        // Once both are set, IsInitialized returns true.
        storeController = sc;
        extensionProvider = ep;
    }

    public void OnInitializeFailed(InitializationFailureReason reason)
    {
        // The fields stay null, so IsInitialized stays false and InitializePurchasing can try
        // again.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + reason);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

        // Grants the item straight from the product ID. Returning Complete tells the store the
        // transaction is finished.
        OnBuyItem(args.purchasedProduct.definition.id);

        return PurchaseProcessingResult.Complete;
    }

    public void OnBuyItem(string productID, Action _func)
    {
        func = _func;
        OnBuyItem(productID);
    }

    public void OnBuyItem(string productID)
    {
        // Only the seven fixed IDs match a case. IDs from the shop lists fall through here and are
        // handled by the list lookups below.
        switch (productID)
        {
            case adpack:
                // The ad-removal purchase is stored as PlayerPrefs flags, and the banner is hidden
                // right away.
                PlayerPrefs.SetString("DISABLE_BANNER", "BUY");
                PlayerPrefs.SetString("DISABLE_ADMOB", "BUY");
                AdmobBannerScript.Instance.Disable();
                ShopBtnUI.Instance.AdPackBuyed();
                break;
            case packagead:
                // This is read before the flags are set below. For example, after adpack was
                // bought, DISABLE_BANNER is "BUY", so buying packagead also adds 1000 DIA; on a
                // first purchase it adds nothing.
                string banner = PlayerPrefs.GetString("DISABLE_BANNER");
                if (string.Equals("BUY", banner))
                {
                    int add = 1000;
                    string msg = string.Format("{0} +{1}", Util.GetRewardName(RewardType.DIA), add);
                    UImgr.Instance.ShowEx(msg, Util.GetRewardColor(RewardType.DIA));
                    GameOption.Instance.AddDia(add);
                }
                PlayerPrefs.SetString("DISABLE_BANNER", "BUY");
                PlayerPrefs.SetString("DISABLE_ADMOB", "BUY");
                AdmobBannerScript.Instance.Disable();
                // UnityAdsRewarded reads AD_SKIP and skips the video, running its reward action at
                // once.
                PlayerPrefs.SetString("AD_SKIP", "BUY");
                if (func != null)
                    func();
                ShopBtnUI.Instance.AdPackBuyed();
                break;
            case packagebuff:
            case packagegold:
            case packagedia:
            case packagereinforcement:
            case packagepet:
                if (func != null)
                    func();
                break;
        }

        // Each of the three lists is searched on its own. A match grants gold + add; for example,
        // gold 500 and add 50 grant 550 of that entry's rewardType.
        List<ShopGoldScript> dscript = Singleton<ScriptMgr>.Instance.ShopDiaScript;

        ShopGoldScript script = dscript.Find((s) => { return s.productID == productID; });
        if (script != null)
        {
            int amount = script.gold + script.add;

            Util.GetReward(amount, script.rewardType);
        }

        dscript = Singleton<ScriptMgr>.Instance.ShopReinforcementScript;
        script = dscript.Find((s) => { return s.productID == productID; });
        if (script != null)
        {
            int amount = script.gold + script.add;

            Util.GetReward(amount, script.rewardType);
        }

        // A match in the material list adds to the inventory at matindex instead of going through
        // Util.GetReward.
        dscript = Singleton<ScriptMgr>.Instance.ShopMatScript;
        script = dscript.Find((s) => { return s.productID == productID; });
        if (script != null)
        {
            int amount = script.gold + script.add;

            InvenMgr.Instance.AddMaterial(script.matindex, amount);
        }

        // These last steps run for every ID, even one that matches no case and no list.
        AudioMgr.Instance.EffectPlay("itemGet");

        // Writes the flag changes made above to disk.
        PlayerPrefs.Save();

        UpdateDB.Instance.UpdateShop(productID);
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // Logs the store-specific ID rather than definition.id.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
            product.definition.storeSpecificId, failureReason));
    }

    /// <summary>
    /// Another processing path: it calls UpdateShop first, then checks the Google receipt through
    /// Backend, and grants the item only if the check succeeds.
    /// </summary>
    PurchaseProcessingResult BackendProcessPurchase(PurchaseEventArgs args)
    {
        string _ProductID = args.purchasedProduct.definition.id;
        UpdateDB.Instance.UpdateShop(_ProductID);
        Debug.Log("receipt : " + args.purchasedProduct.receipt);
        // The validation result is returned directly and checked with IsSuccess before the item is
        // granted.
        BackendReturnObject validate = Backend.Receipt.IsValidateGooglePurchase(args.purchasedProduct.receipt, "receiptDescription");
        Debug.Log(validate);
        if (validate.IsSuccess())
        {
            OnBuyItem(_ProductID);
            Debug.Log("영수증 검증 성공");
        }
        else
        {
            Debug.Log("영수증 검증 실패");
        }
        // Complete is returned whether or not the check passed.
        return PurchaseProcessingResult.Complete;
    }

}
