/*
 * A left-facing NPC that grows stronger during the fight. GameStart enters ATTACK and starts a
 * loop that adds addatt and adddef to info every addtime seconds. Initialize registers it with
 * GameMgr and targets the players. For GameOption stages 0 to 2 it replaces attack, defence and
 * critical stats and derives the per-tick gains from them. Each hit taken adds to GameOption's
 * dragon score. Death, cleanup and team buffs work as in Boss.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class Dragon : BaseCharacter {

    protected int addatt;
    protected int adddef;
    /// <summary>
    /// Seconds between stat gains; the countdown restarts from this after each gain.
    /// </summary>
    float addtime = 5.0f;

    protected override void Awake() {
        base.Awake();
        viewDir = Vector3.left;
        charType = CharType.NPC;
    }

    protected override void ChangeDamaged() {

    }

    /// <summary>
    /// GameStart skips base.GameStart. Each call starts another growth loop, so two calls would
    /// double the gains.
    /// </summary>
    public override void GameStart() {
        ChangeState(CharState.ATTACK, new object[] { 1 });
        CheckAddInfo();
    }

    void CheckAddInfo() {
        // Starting the coroutine by name means only StopCoroutine with the same string can end it.
        StartCoroutine("StartCheckAddInfo");
    }

    /// <summary>
    /// When time resets to addtime, any frame overshoot past zero is dropped, so gains land
    /// slightly later than each full interval. The loop has no exit and runs until the coroutine is
    /// stopped or the object is disabled.
    /// </summary>
    IEnumerator StartCheckAddInfo() {
        float time = addtime;
        while (true) {
            time -= Time.deltaTime;
            if (time <= 0) {
                time = addtime;
                // Gains add up linearly because addatt is not recomputed. At stage 1, att goes
                // 555, 583, 611, and so on.
                info.att += addatt;
                info.def += adddef;
            }
            yield return null;
        }
    }

    public override void OnDamagedEffect(float att, ItemAwakeningType awakening, bool iscri = false) {
        base.OnDamagedEffect(att, awakening, iscri);

        if (iscri) {
            Camera.main.GetComponent<ShakePosition>().Shake();
        }

        SingletonMonoBehaviour<GameOption>.Instance.AddDragonScore(att);
    }

    protected override void SetHpBar() {
        // Sends the rate, current HP and NPC charType to IngameUI.SetRate.
        SingletonMonoBehaviour<IngameUI>.Instance.SetRate(hpRate, currHp, charType);
    }


    public override void Initialize() {
        base.Initialize();
        SingletonMonoBehaviour<GameMgr>.Instance.AddNpc(this);
        targetlist = SingletonMonoBehaviour<GameMgr>.Instance.playerlist;
        originAttSpd = info.attspd;
        ani.SetFloat("attspd", info.attspd);

        // Any other stage keeps the stats from base.Initialize and leaves addatt and adddef as
        // they were, 0 if never set, so the dragon does not grow.
        switch (SingletonMonoBehaviour<GameOption>.Instance.stage) {
            case 0:
            info.att = 111;
            info.def = 5;
            info.cri = 5.0f;
            info.crichance = 10.0f;
            // Convert.ToInt32 rounds to the nearest integer. At stage 0, addatt = 111 * 0.02 =
            // 2.22, which gives 2. adddef = 5 * 0.01 = 0.05, which gives 0, so defence never grows
            // at stage 0.
            addatt = Convert.ToInt32(info.att * 0.02f);
            adddef = Convert.ToInt32(info.def * 0.01f);
            break;
            case 1:
            info.att = 555;
            info.def = 155;
            info.cri = 15.0f;
            info.crichance = 20.0f;
            addatt = Convert.ToInt32(info.att * 0.05f);
            adddef = Convert.ToInt32(info.def * 0.02f);
            break;
            case 2:
            info.att = 2555;
            info.def = 888;
            info.cri = 35.0f;
            info.crichance = 30.0f;
            addatt = Convert.ToInt32(info.att * 0.1f);
            // 888 * 0.04 = 35.52, which rounds to adddef 36.
            adddef = Convert.ToInt32(info.def * 0.04f);
            break;
        }
    }


    public override void ScriptInit() {
        SetScript(Singleton<ScriptMgr>.Instance.dragonScript[0]);
    }

    public override void OnDie() {
        base.OnDie();
        ChangeState(CharState.DEAD, null);
        SingletonMonoBehaviour<GameMgr>.Instance.NpcDie(this);
        Invoke("DieToIdleAni", 1.0f);
    }

    protected override void ReleasePoolMgr() {
        DestroyImmediate(gameObject);
    }

    /// <summary>
    /// Works like Boss.LaunchBuff: the team list is copied, dead members are skipped, and an
    /// unknown target creates nothing.
    /// </summary>
    public override void LaunchBuff(int index) {
        base.LaunchBuff(index);

        BuffScript script = Singleton<ScriptMgr>.Instance.GetBuffScript(index);

        List<BaseCharacter> targetList = new List<BaseCharacter>();
        switch (script.target) {
            case BuffTarget.ENEMYTEAM:
            targetList = new List<BaseCharacter>(SingletonMonoBehaviour<GameMgr>.Instance.playerlist);
            break;
            case BuffTarget.MYTEAM:
            targetList = new List<BaseCharacter>(SingletonMonoBehaviour<GameMgr>.Instance.npclist);
            break;
        }

        for (int i = 0; i < targetList.Count; ++i) {
            if (targetList[i].isDie)
                continue;
            BaseCharacter target = targetList[i];

            Singleton<BuffFactory>.Instance.Create(script, target, this);
        }
    }


}
