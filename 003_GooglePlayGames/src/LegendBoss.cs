/*
 * A Dragon with fixed stats at every stage. Initialize runs Dragon's setup, then overwrites att,
 * def and critical values. GameStart also starts a coroutine named Battle. Each hit adds to both
 * the dragon score, through Dragon, and the legend score.
 */
using UnityEngine;
using System;

public class LegendBoss : Dragon {

    public LegendBoss() {

    }

    public override void Initialize() {
        base.Initialize();

        info.att = 5555;
        info.def = 888;
        info.cri = 40.0f;
        info.crichance = 40.0f;

        // 5555 * 0.1 = 555.5, which gives 556; 888 * 0.04 = 35.52, which gives 36.
        addatt = Convert.ToInt32(info.att * 0.1f);
        adddef = Convert.ToInt32(info.def * 0.04f);
    }

    public override void GameStart() {
        base.GameStart();
        StartCoroutine("Battle");
    }

    public override void ScriptInit() {
        SetScript(Singleton<ScriptMgr>.Instance.legendbossScript[scriptIndex]);
    }

    public override void OnDamagedEffect(float att, ItemAwakeningType awakening, bool iscri = false) {
        base.OnDamagedEffect(att, awakening, iscri);

        SingletonMonoBehaviour<GameOption>.Instance.AddLegendScore(Convert.ToInt32(att));
    }


}
