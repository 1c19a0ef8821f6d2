/*
 * A dragon-point shop entry that resets the tower through GameOption, then shows a localized
 * notice and plays the item sound.
 */
using UnityEngine;

public class ShopDragonTowerReset : ShopDragonUI
{
    protected override void Reward()
    {
        SingletonMonoBehaviour<GameOption>.Instance.TowerReset();
        
        SingletonMonoBehaviour<UImgr>.Instance.ShowEx( SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage( "등반의 탑이 초기화되었습니다!" ), Color.white );
        SingletonMonoBehaviour<AudioMgr>.Instance.EffectPlay( "itemGet" );
    }
}
