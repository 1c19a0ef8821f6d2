/*
 * Builds one floor button per tower script entry under parent. It then shows the player's stored
 * floor in the info panel and scrolls the list toward it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TowerMgrUI : SingletonMonoBehaviour<TowerMgrUI>
{
    public Transform parent;
    public TowerInfoUI infoUI;
    public ScrollRect scroll;
    List<TowerUI> uis = new List<TowerUI>();

    void Awake()
    {
        List<TowerScript> script = Singleton<ScriptMgr>.Instance.GetTowerScript();
        for (int i = 0; i < script.Count; i++)
        {
            GameObject obj = SingletonMonoBehaviour<Resource>.Instance.Instantiate("UI/TowerBtn");
            obj.transform.SetParent(parent, false);
            TowerUI ui = obj.GetComponent<TowerUI>();
            ui.Init(script[i]);
            uis.Add(ui);
        }

        int index = SingletonMonoBehaviour<GameOption>.Instance.tower;
        int floorCount = Singleton<ScriptMgr>.Instance.towerScript.Count;
        // A stored floor past the last entry is clamped to the last floor, which is then shown
        // without the enter button.
        if (index >= floorCount)
        {
            index = floorCount - 1;
            OnClicked(index, false);
        }
        else
        {
            OnClicked(index, true);
        }


        float normalize = System.Convert.ToSingle(index);
        // For example, floor index 5 of 20 entries gives 5 / 20 = 0.25 as the vertical scroll
        // position.
        float result = normalize / script.Count;
        scroll.normalizedPosition = new Vector2(0.0f, result);
    }

    public void OnClicked(int index, bool isClear)
    {
        infoUI.Set(index, isClear);
    }
}
