using UnityEngine;

public class ShopDragonScrollUI : ShopDragonUI
{
    protected override void Reward()
    {
        // Picks one of the first four making-item entries and adds reward scrolls of it.
        int rand = Util.Rand(0, 4);
        SingletonMonoBehaviour<InvenMgr>.Instance.AddMakingItems( rand, reward );
        MakingItemScript script = Singleton<ScriptMgr>.Instance.GetMakingItemScript()[rand];
        
        SingletonMonoBehaviour<UImgr>.Instance.ShowGetItem( Singleton<ScriptMgr>.Instance.GetSprite( script.image, SpritesType.SPRITES ), reward );
    }
}
