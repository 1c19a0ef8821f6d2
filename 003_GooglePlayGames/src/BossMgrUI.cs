using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The boss list: one BossUI button per boss row, built once on wake. Each button locks itself
/// until the boss before it is cleared.
/// </summary>
public class BossMgrUI : MonoBehaviour
{
    public Transform parent;

    void Awake()
    {
        Singleton<ScriptMgr>.Instance.LoadBoss();
        List<CharScript> script = Singleton<ScriptMgr>.Instance.bossScript;
        for (int i = 0; i < script.Count; i++)
        {
            GameObject obj = SingletonMonoBehaviour<Resource>.Instance.Instantiate("UI/BossBtn");
            obj.transform.SetParent(parent, false);
            BossUI ui = obj.GetComponent<BossUI>();
            ui.Init(script[i]);
        }
    }
}
