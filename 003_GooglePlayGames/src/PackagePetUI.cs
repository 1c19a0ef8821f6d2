/*
 * A timed pet package. Check refuses the purchase when no pet is below level 10. Buyed locks the
 * button through a LockTimerUI, grants soul stones, and upgrades, equips and shows one random pet
 * that is below level 10.
 */
using System.Collections.Generic;
using UnityEngine;

public class PackagePetUI : PackageUI
{
    public PetGetchaUI getchaUI;
    private LockTimerUI timerUI;
    protected override void Awake()
    {
        base.Awake();

        timerUI = GetComponent<LockTimerUI>();

        timerUI.Init( 10080, str );
        timerUI.SetAction( () =>
        {
            TimeCheck( true );
        },
        () =>
        {
            TimeCheck( false );
        } );
    }
    void TimeCheck( bool isCheck )
    {
        btn.enabled = !isCheck;
    }

    public override void Buyed()
    {
        btn.enabled = false;
        timerUI.OnClicked();
            
        base.Buyed();
        // Each purchase adds a fixed 5000 soul stones before the pet roll.
        SingletonMonoBehaviour<InvenMgr>.Instance.AddMaterial( ItemCode.SOUL_STONE, 5000 );

        // 최대레벨 아닌 펫 중 출력
        List<PetInfo> list = SingletonMonoBehaviour<InvenMgr>.Instance.petlist;
        list = list.FindAll( (PetInfo l) =>
        {
            return l.lv < 10;
        } );
        
        // Check runs before purchase and blocks it when no pet is below level 10, so it is meant
        // to keep this filtered list from being empty.
        int rand = Util.Rand( 0, list.Count );
        int index = list[ rand ].index;
        SingletonMonoBehaviour<InvenMgr>.Instance.UpgradePet( index );
        SingletonMonoBehaviour<InvenMgr>.Instance.SetPet( index );
        SingletonMonoBehaviour<UImgr>.Instance.ShowPet(index );
    }

    protected override bool Check()
    {
        List<PetInfo> list = SingletonMonoBehaviour<InvenMgr>.Instance.petlist;
        // TrueForAll returns true for an empty list, so an empty pet list also blocks the purchase
        // and shows the max-level message.
        bool isCheck = list.TrueForAll( ( PetInfo l ) =>
        
        {
            return l.lv >= 10;
        } );

        if( isCheck )
        {
            SingletonMonoBehaviour<UImgr>.Instance.ShowEx( SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage( "모든 펫이 MAX레벨입니다!" ) );
            return false;
        }

        return true;
    }
}
