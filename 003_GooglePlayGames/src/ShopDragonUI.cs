/*
 * Base class for dragon-point shop buttons. Awake hooks the button and shows the price. A click
 * runs the virtual Check, spends gold as DRAGON_POINT, and only after a successful spend calls the
 * virtual Reward that subclasses override.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Numerics;
public class ShopDragonUI : MonoBehaviour
{
    public RewardType rewardtype;
    public Button btn;
    public int gold;
    public Text goldStr;
    public int reward;

    protected virtual void Awake()
    {
        btn.onClick.AddListener( () =>
        {
            OnClicked();
        } );
        goldStr.text = gold.ToString();
    }
    
    void OnClicked()
    {
        // Check comes before the spend, so a blocked purchase never charges points.
        if( !Check() )
        {
            return;
        }

        // The cost is always taken as dragon points, whatever rewardtype holds.
        if( ! Util.UseGoldRewardType( gold, RewardType.DRAGON_POINT ) )
        {
            return;
        }

        Reward();
    }
    protected virtual bool Check()
    {
        
        return true;
    }

    protected virtual void Reward()
    {
        
    }
}
