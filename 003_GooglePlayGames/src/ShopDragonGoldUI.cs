/*
 * A dragon-point shop entry that grants a random currency amount and shows its icon with the
 * count.
 */
using UnityEngine;

public class ShopDragonGoldUI : ShopDragonUI
{
    public int minReward;
    protected override void Reward()
    {
        // The upper bound is passed as reward + 1, matching the exclusive-end use of Util.Rand(0,
        // Count) elsewhere, so counts run from minReward up to reward.
        int count = Util.Rand( minReward, reward + 1 );
        Util.GetReward( count, rewardtype );
        SingletonMonoBehaviour<UImgr>.Instance.ShowGetItem(Util.GetRewardImage( rewardtype ), count);
    }
}
