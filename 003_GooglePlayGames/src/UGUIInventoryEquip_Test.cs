/*
 * Inventory view over the test item type, adding nothing to the base awake.
 */
using UnityEngine;

public class UGUIInventoryEquip_Test : CUGUIInventoryBase<UGUIInventory_Test.SInfoInventoryTest> {

    protected override void OnAwake() {
        base.OnAwake();

    }
}
