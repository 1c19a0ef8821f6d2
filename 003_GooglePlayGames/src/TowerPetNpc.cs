using DG.Tweening;
using spine.examples;
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tower enemy that takes its stats from towerNpcScript.
/// </summary>
public class TowerPetNpc : TowerNpc
{
    public override void Initialize()
    {
        base.Initialize();

        int failed = SingletonMonoBehaviour<GameOption>.Instance.towerFailed;

        if (failed <= 0)
        {
            return;
        }

        info.hp -= Convert.ToInt32((float)info.hp * failed * 0.01f);
        info.maxHp = info.hp;

        info.att -= Convert.ToInt32((float)info.att * failed * 0.01f);
        info.def -= Convert.ToInt32((float)info.def * failed * 0.01f);

        SetHp(info.hp);
    }

    public override void ScriptInit()
    {
        // Indexes the tower script table, not the normal NPC table.
        SetScript(ScriptMgr.Instance.towerNpcScript[scriptIndex]);
    }
}
