/*
 * Boss is an NPC-side character that faces left, registers with GameMgr's NPC list on Initialize
 * and targets GameMgr's player list. Critical hits shake the main camera. On death it enters DEAD,
 * reports to GameMgr and schedules DieToIdleAni one second later. LaunchBuff looks up the buff
 * script by index and creates one buff for each living member of the chosen team through
 * BuffFactory.
 */
using UnityEngine;
using System.Collections.Generic;

public class Boss : BaseCharacter {
	

    public Boss() {
        
    }

    protected override void Awake() {
        base.Awake();
        viewDir = Vector3.left;
        charType = CharType.NPC;
    }

    protected override void ChangeDamaged() {

    }

    public override void OnDamagedEffect(float att, ItemAwakeningType awakening, bool iscri = false) {
        base.OnDamagedEffect(att, awakening, iscri);

        if (iscri) {
            Camera.main.GetComponent<ShakePosition>().Shake();
        }
    }


    public override void Initialize() {
        base.Initialize();
        SingletonMonoBehaviour<GameMgr>.Instance.AddNpc(this);
        targetlist = SingletonMonoBehaviour<GameMgr>.Instance.playerlist;
        originAttSpd = info.attspd;
        // The animator's attspd parameter starts at the same value stored in originAttSpd, so the
        // attack animation speed matches info.attspd.
        ani.SetFloat("attspd", info.attspd);
    }


    public override void ScriptInit() {
        SetScript(Singleton<ScriptMgr>.Instance.bossScript[scriptIndex]);
    }
    public override void OnDie() {
        base.OnDie();
        ChangeState(CharState.DEAD, null);
        SingletonMonoBehaviour<GameMgr>.Instance.NpcDie(this);
        // Invoke calls the method by its string name, so renaming DieToIdleAni would silently stop
        // this call.
        Invoke("DieToIdleAni", 1.0f);
    }

    protected override void ReleasePoolMgr() {
        DestroyImmediate(gameObject);
    }


    public override void LaunchBuff(int index) {
        base.LaunchBuff(index);

        BuffScript script = Singleton<ScriptMgr>.Instance.GetBuffScript(index);

        // The team list is copied before the loop, so GameMgr changing its lists while buffs are
        // created does not disturb the iteration. A target that is neither ENEMYTEAM nor MYTEAM
        // leaves the list empty, and no buff is created.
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
