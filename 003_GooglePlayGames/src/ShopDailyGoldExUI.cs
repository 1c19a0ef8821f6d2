/*
 * Exchanges one currency for another a limited number of times. Init shows both amounts and icons
 * and reads the remaining count stored under script.str. A click, when uses remain, opens a
 * confirm dialog. On yes, the cost is spent, the count is decremented and saved, and the exchanged
 * currency is granted and announced.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Numerics;

public class ShopDailyGoldExUI : MonoBehaviour
{
    public Image goldimage;
    public Image exgoldimage;
    public Text goldStr;
    public Text exgoldStr;
    public Text countStr;
    public Button btn;
    private ShopDailyGoldExScript script;


    void Awake()
    {
        btn.onClick.AddListener(() =>
        {
            OnClicked();
        });
    }
    public void Init( ShopDailyGoldExScript _script )
    {
        script = _script;
        goldStr.text = script.gold.ToString();
        exgoldStr.text = script.exgold.ToString();
        goldimage.sprite = Util.GetRewardImage( script.goldtype );
        exgoldimage.sprite = Util.GetRewardImage( script.exgoldtype );
        // GetInt returns 0 when the key is missing, so an exchange with no stored count shows 0
        // and cannot be used.
        int count = PlayerPrefs.GetInt( script.str );
        countStr.text = string.Format( "{0}/{1}", count, script.count );
    }
    void OnClicked()
    {
        // The count is read again on each click rather than kept from Init, so a value saved
        // elsewhere is used.
        int count = PlayerPrefs.GetInt( script.str );
        if(count <= 0)
        {
            return;
        }
        DialogDataConfirm ddc = new DialogDataConfirm(
              SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage( "교환" ),
              SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage( "정말 바꾸시겠습니까?" ),
              ( bool yn ) =>
              {
                  if( yn )
                  {
                      // A failed spend returns before the count changes, so lacking currency costs
                      // no use.
                      if (!Util.UseGoldRewardType(script.gold, script.goldtype))
                      {
                          SingletonMonoBehaviour<UImgr>.Instance.ShowEx( SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage( "재화가 부족합니다" ) );
                          return;
                      }
                      // The lambda captures the local count, so a remaining count of 3 is saved as
                      // 2 and shown as "2/total".
                      count--;
                      this.countStr.text = string.Format( "{0}/{1}", count, script.count );
                      PlayerPrefs.SetInt( script.str, count );
                      PlayerPrefs.Save();
                      Util.GetReward( script.exgold, script.exgoldtype );
                      Reward();
                  }
              }
          );
        DialogManager.Instance.Push( ddc );
    }



    void Reward()
    {
        SingletonMonoBehaviour<AudioMgr>.Instance.EffectPlay( "itemGet" );
        string rewardName = Util.GetRewardName( script.exgoldtype );
        // The message puts the reward name before the amount, for example "+name 500".
        string str = string.Format( "+{0} {1}", rewardName, script.exgold );
        SingletonMonoBehaviour<UImgr>.Instance.ShowEx( str, Color.white );
    }

}
