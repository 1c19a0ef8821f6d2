/*
 * Builds one material button per material script when it wakes up, then fills in owned counts from
 * InvenMgr. It refreshes all counts each time it is enabled and can refresh a single one through
 * Get. Buttons and inventory counts are matched by list index.
 */
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;
public partial class MaterialMgrUI : SingletonMonoBehaviour<MaterialMgrUI>
{
    public Transform parent;
    List<MaterialUI> uis = new List<MaterialUI>();
    void Awake()
    {
        List<MaterialScript> list = Singleton<ScriptMgr>.Instance.MaterialScript;

        for (int i = 0; i < list.Count; i++)
        {

            GameObject obj =
            SingletonMonoBehaviour<Resource>.Instance.Instantiate("UI/MaterialBtn");
            obj.transform.SetParent(parent, false);

            MaterialUI ui = obj.GetComponent<MaterialUI>();
            ui.Init(list[i]);

            uis.Add(ui);
        }

        // Fills counts once when the buttons are built. OnEnable, which runs after Awake on the
        // first activation, sets them again.
        Set();
    }
    public void Get(int index)
    {
        List<System.Numerics.BigInteger> materials = SingletonMonoBehaviour<InvenMgr>.Instance.GetMaterials();
        // Refreshes only one button. index must be valid in both the button list and the inventory
        // list.
        uis[index].Set(materials[index]);
    }
    public void Set()
    {
        List<System.Numerics.BigInteger> materials = SingletonMonoBehaviour<InvenMgr>.Instance.GetMaterials();
        // Loops over the inventory count, not the button count, so the inventory list must not be
        // longer than the button list.
        for (int i = 0; i < materials.Count; i++)
        {
           uis[i].Set(materials[i]);
        }
    }
    void OnEnable()
    {
        Set();
    }
}
