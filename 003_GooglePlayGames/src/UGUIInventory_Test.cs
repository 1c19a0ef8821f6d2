/*
 * Test inventory that on awake builds two entries, with slot IDs 1 and 3 and their image names. It
 * hands them to DoInitInventory with itself as each entry's listener.
 */
using UnityEngine;
using System.Collections.Generic;

public class UGUIInventory_Test : CUGUIInventoryBase<UGUIInventory_Test.SInfoInventoryTest> {

    public class SInfoInventoryTest : CInventoryDataBase {

        public SInfoInventoryTest(int iSlotID, string strImageName, IInventoryListener IListener) {
            DoInit(iSlotID, strImageName, IListener);
        }
    }

    protected override void OnAwake() {
        base.OnAwake();

        List<SInfoInventoryTest> listInventoryTest = new List<SInfoInventoryTest>();
        listInventoryTest.Add(new SInfoInventoryTest(1, "Uranos", this));
        listInventoryTest.Add(new SInfoInventoryTest(3, "Airplane_1", this));

        DoInitInventory(listInventoryTest);
    }
}
