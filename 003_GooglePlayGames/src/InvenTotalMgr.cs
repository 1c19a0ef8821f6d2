/*
 * Connects the inventory screen to the player model. At Start it builds the player from InvenMgr's
 * equipped items. On equip it refreshes the grid slot, the player's look for that part, and the
 * main UI. Its button opens the detailed stats panel for the current player and level.
 */
using UnityEngine;
using UnityEngine.UI;

public class InvenTotalMgr : SingletonMonoBehaviour<InvenTotalMgr>
{
    public InvenMgrUI mgrUI;
    public MainPlayer mainPlayer;
    public Button btn;

    // Start is called before the first frame update
    void Start()
    {
        btn.onClick.AddListener(() =>
        {
            OnClicked();
        });

        mainPlayer.Init(InvenMgr.Instance.equips);
    }

    void OnClicked()
    {
        UImgr.Instance.ShowInvenMoreInfoMgr(MainUI.Instance.player, Singleton<LvMgr>.Instance.lv);
    }

    public void Equip(ItemParts parts, ItemInfo info)
    {
        mgrUI.Equip(info);
        EquipApply(parts);
    }

    public void EquipApply(ItemParts parts)
    {
        mainPlayer.EquipApply(parts);
        MainUI.Instance.ChangeEquip();
    }
}
