/*
 * A repeatable currency package. It grants every PackageGoldInfo entry when bought and is then
 * locked by a LockTimerUI keyed on the product id. The timer's start and end actions turn the
 * button off and back on.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PackageGoldInfo
{
    public int gold;
    public RewardType type;
}

public class PackageGoldUI : PackageUI
{
    [SerializeField]
    public List<PackageGoldInfo> list;

    private LockTimerUI timerUI;

   
    protected override void Awake()
    {
        base.Awake();

        timerUI = GetComponent<LockTimerUI>();

        // The timer is initialized with 10080 and the product id, so each product has its own lock
        // state.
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
        // The lock starts before the rewards are granted. An empty list grants nothing, but the
        // lock still starts.
        timerUI.OnClicked();

        base.Buyed();
        

        for( int i = 0; i < list.Count; i++ )
        {
            PackageGoldInfo info = list[i];
            Util.GetReward( info.gold, info.type );
        }




    }
}
