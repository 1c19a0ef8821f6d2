/*
 * A dragon-point shop entry that picks one random relic and adds reward units of it. It then shows
 * the relic's localized name with the amount.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShopDragonRelicsUI : ShopDragonUI {
    protected override void Reward()
    {
        List<RelicsScript> list = Singleton<ScriptMgr>.Instance.GetRelicsScript();

        int rand = Util.Rand( 0, list.Count );
        RelicsScript script = list[ rand ];
        // The random list position is also the relic index given to the inventory, so list order
        // must match relic indices.
        SingletonMonoBehaviour<InvenMgr>.Instance.AddMaterialRelics( rand, reward );
        
        string str = script.name;
        switch(SingletonMonoBehaviour<LanguageMgr>.Instance.type )
        {
            // Korean and any other language keep the base name set above.
            case LanguageType.ENGLISH: str = script.nameEng; break;
            case LanguageType.JAPANESE: str = script.nameJap; break;
        }
        
        str = string.Format( "+{0} {1}", str, reward );
        SingletonMonoBehaviour<UImgr>.Instance.ShowEx( str, Color.white );

    }
}
