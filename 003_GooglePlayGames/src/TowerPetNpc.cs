using DG.Tweening;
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
        // TowerNpc.Initialize already takes the failed tries' weakening off, once.
        base.Initialize();
    }

    public override void ScriptInit()
    {
        // Indexes the tower script table, not the normal NPC table.
        SetScript(ScriptMgr.Instance.towerNpcScript[scriptIndex]);
    }
}
