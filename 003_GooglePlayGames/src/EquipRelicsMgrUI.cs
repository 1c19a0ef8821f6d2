/*
 * Shows the single equipped relic as one button created in Start. After an equip or upgrade it
 * refreshes that button from InvenMgr's current relic, then asks the main UI and the stats panel
 * to update.
 */
using UnityEngine;

public class EquipRelicsMgrUI : SingletonMonoBehaviour<EquipRelicsMgrUI>
{
    /// <summary>
    /// Start replaces this with the component on the spawned button, and Equip and Upgrade act on
    /// whatever it holds.
    /// </summary>
    InvenRelicsUI uis = new InvenRelicsUI();

    // 시작
    void Start()
    {
        ItemInfo equips = SingletonMonoBehaviour<InvenMgr>.Instance.relicsEquips;

        GameObject result = SingletonMonoBehaviour<Resource>.Instance.Instantiate("UI/InvenRelicsBtn");
        result.transform.SetParent(this.transform, false);
        InvenRelicsUI invenUI = result.GetComponent<InvenRelicsUI>();
        invenUI.Init(equips, true);

        uis = invenUI;
    }

    // 장착
    public void Equip()
    {
        // Takes no argument because it reads the relic InvenMgr already stores as equipped.
        ItemInfo info = SingletonMonoBehaviour<InvenMgr>.Instance.relicsEquips;
        uis.Set(info);
        SingletonMonoBehaviour<MainUI>.Instance.ChangeEquip();
        SingletonMonoBehaviour<InvenInfoMgrUI>.Instance.Set();
    }

    // 강화
    public void Upgrade()
    {
        ItemInfo info = SingletonMonoBehaviour<InvenMgr>.Instance.relicsEquips;
        uis.Upgrade(info);
        SingletonMonoBehaviour<MainUI>.Instance.ChangeEquip();
        SingletonMonoBehaviour<InvenInfoMgrUI>.Instance.Set();
    }
}
