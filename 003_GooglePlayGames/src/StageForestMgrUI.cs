/*
 * Builds one stage button per forest stage when the screen wakes.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageForestMgrUI : MonoBehaviour {
    public Transform parent;

    void Awake() {
        int index = Define.STAGE_FOREST_START_INDEX;
        var list = Singleton<ScriptMgr>.Instance.GetStageScript(index);

        for (int j = 0; j < list.Count; j++) {
            var obj = SingletonMonoBehaviour<Resource>.Instance.Instantiate("UI/StageBtn");
            obj.transform.SetParent(parent, false);
            StageUI ui = obj.GetComponent<StageUI>();
            // Passing false makes each button call ShowStageEnter with false, unlike the default
            // true.
            ui.Init(index, j, false);
        }
    }
}
