/*
 * Builds a tower NPC from the tower script table. It cuts hp, att and def by towerFailed percent,
 * can be rescaled by InfinityInit, and may own a pet that is released with it.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

public class TowerNpc : Npc
{
    Pet npcPet;

    public override void Initialize()
    {
        base.Initialize();

        int failed = SingletonMonoBehaviour<GameOption>.Instance.towerFailed;

        if (failed <= 0)
        {
            return;
        }

        // Each unit of failed is one percent: failed 10 turns 2000 hp into 1800, and maxHp
        // follows.
        info.hp -= Convert.ToInt32((float)info.hp * failed * 0.01f);
        info.maxHp = info.hp;

        info.att -= Convert.ToInt32((float)info.att * failed * 0.01f);
        info.def -= Convert.ToInt32((float)info.def * failed * 0.01f);

        SetHp(info.hp);
    }

    public void InfinityInit(int multi)
    {
        multi += 1;
        // hp is halved, while att and def are scaled by (multi + 1) * 0.44, so multi 2 turns 100
        // att into 132.
        info.hp = Convert.ToInt32((float)info.hp * 0.5f);
        info.maxHp = info.hp;
        info.att = Convert.ToInt32((float)info.att * multi * 0.44f);
        info.def = Convert.ToInt32((float)info.def * multi * 0.44f);
        SetHp(info.hp);
    }

    public override void ScriptInit()
    {
        SetScript(ScriptMgr.Instance.towerNpcScript[scriptIndex]);
    }

    public void SetPet(Pet pet)
    {
        npcPet = pet;
    }

    protected override void ReleasePoolMgr()
    {
        DestroyImmediate(gameObject);
        if (npcPet != null)
        {
            npcPet.ReleasePoolMgr();
        }
    }
}
