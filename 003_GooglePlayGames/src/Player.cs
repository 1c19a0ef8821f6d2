/*
 * Builds the local player's fighter, which faces right and targets the NPC list. Its stats come
 * from the inventory's equipped items and relics, the completed collections and the account level.
 * Initialize and ChangeEquip both run EquipApply before LvApply, so LvApply works on info as
 * EquipApply left it. IngameInit applies the sprites, the target list and the set-bonus buffs.
 * Buff launches go to GameMgr's NPC list or player list, depending on the buff's target.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;

public class Player : BaseCharacter
{
    PlayerParts spriteParts;
    
    protected override void Awake()
    {
        base.Awake();

        viewDir = Vector3.right;
        charType = CharType.PLAYER;
        spriteParts = GetComponent<PlayerParts>();
    }

    public override void Initialize()
    {
        base.Initialize();

        EquipApply();
        LvApply();

        originAttSpd = info.attspd;
        ani.SetFloat("attspd", info.attspd);
    }

    protected override void ChangeDamaged()
    {
        // In dragon mode the base reaction to damage is skipped entirely.
        if (GameOption.Instance.mode == GameModeType.DRAGON)
        {
            return;
        }

        base.ChangeDamaged();
    }

    public void Upgrade()
    {
        // Rebuilds the stats from scratch, then refreshes the inventory info panel so it shows the
        // new numbers.
        Initialize();
        InvenInfoMgrUI.Instance.Set();
    }

    public void IngameInit()
    {
        spriteParts.EquipApply(InvenMgr.Instance.equips);

        targetlist = GameMgr.Instance.npclist;

        // Both lists are cleared first, so calling this again does not stack set entries.
        itemSetList.Clear();
        itemSetBuffList.Clear();
        // item step effect apply
        for (int i = 0; i < 3; i++)
        {
            // Only the first three equipment slots take part in sets. Pieces with equal index and
            // rating share one entry, so two matching pieces plus one other give entries with
            // counts 2 and 1.
            ItemInfo info = InvenMgr.Instance.equips[i];
            ItemSetInfo isi = new ItemSetInfo();
            isi.index = info.index;
            isi.rating = info.rating;

            ItemSetInfo find = itemSetList.Find(f=>f.index == info.index && f.rating == info.rating);
            if(find != null)
            {
                find.count++;
            }
            else
            {
                isi.count++;
                itemSetList.Add(isi);
            }
        }

        for (int i = 0; i < itemSetList.Count; i++)
        {
            ItemSetInfo itemset = itemSetList[i];
            int count = itemset.count;
            // The set table is read at count - 1, so three matching pieces use entry 2 and a lone
            // piece uses entry 0.
            SetAbilityScript script = ScriptMgr.Instance.GetItemSet(itemset.rating, itemset.index)[count - 1];

            // Only BUFF-type set entries are kept; this method does nothing with other types.
            if (script.type == ItemSetType.BUFF)
            {
                ItemSetBuffInfo info = new ItemSetBuffInfo();

                info.buff = script.buff;
                info.percent = script.percent;
                itemSetBuffList.Add(info);
            }
        }
        
        SetHpBar();
    }

    public void ChangeEquip()
    {
        SetInfo();
        EquipApply();
        LvApply();
    }

    void LvApply()
    {
        int lv = LvMgr.Instance.lv;
        // This is integer division, so each full 5 levels is one step. Level 23 gives 4, which
        // adds 4% of hp, att and def and 4 critical.
        int mul = lv / 5;

        // Convert.ToInt32 rounds to the nearest integer instead of truncating.
        int temp = Convert.ToInt32((float)info.hp * mul * 0.01f);
        AddHp(temp);
        temp = Convert.ToInt32((float)info.att * mul * 0.01f);
        AddAtt(temp);
        temp = Convert.ToInt32((float)info.def * mul * 0.01f);
        AddDef(temp);

        AddCritical(mul);

        // hpPer is a percentage of info.hp at this point: with 1000 hp and hpPer 10 it adds 100.
        // maxHp is then set equal to hp.
        info.hp += Convert.ToInt32((float)info.hp * info.hpPer * 0.01f);
        info.maxHp = info.hp;
    }

    /* apply equip */
    void EquipApply()
    {
        // The awakening type comes from equipment slot 0 only.
        int awakening = InvenMgr.Instance.equips[0].awakening;
        awakeningType = (ItemAwakeningType)awakening;

        InvenMgr.Instance.EquipApply(this, InvenMgr.Instance.equips, InvenMgr.Instance.relicsEquips);

        List<CollectionScript> list = ScriptMgr.Instance.collectionScript;
        for (int i = 0; i < list.Count; i++)
        {
            // Only the exact saved text COMPLETE counts; the "False" default and any other value
            // leave collection i unapplied.
            string saved = PlayerPrefs.GetString("COLLECTION_COMPLETE" + i, "False");
            bool complete = string.Equals("COMPLETE", saved);

            if (complete == true)
            {
                CollectionScript cs = list[i];

                ItemUpstateMgr.Instance.UpState(this, cs.type, cs.value, 1);
            }
        }
    }

    public override void OnDamagedEffect(float att, ItemAwakeningType awakening, bool iscri = false)
    {
        base.OnDamagedEffect(att, awakening, iscri);

        // At or below 30% health, every hit triggers the screen blood effect.
        if (hpRate <= 0.3f)
        {
            UImgr.Instance.ActiveBloodSC();
        }
    }

    public override void NextInit()
    {
        PlayAnimation("ReadyMelee2H");
    }

    public override void OnDie()
    {
        base.OnDie();
        ChangeState(CharState.DEAD, null);

        GameMgr.Instance.PlayerDie(this);
        Invoke("DieToIdleAni", 1f);
    }

    protected override void ReleasePoolMgr()
    {
        base.ReleasePoolMgr();
        DestroyImmediate(gameObject);
    }

    public override void LaunchBuff(int index)
    {
        base.LaunchBuff(index);

        // This overload buffs living and dead targets alike. Any other target gets nothing here
        // beyond the base call.
        BuffScript script = ScriptMgr.Instance.GetBuffScript(index);
        switch (script.target)
        {
            case BuffTarget.ENEMYTEAM:
                {
                    List<BaseCharacter> list = GameMgr.Instance.npclist;
                    for (int i = 0; i < list.Count; i++)
                    {
                        BaseCharacter npc = list[i];
                        BuffFactory.Instance.Create(script, npc, this);
                    }
                }
                break;
            case BuffTarget.MYTEAM:
                {
                    List<BaseCharacter> list = GameMgr.Instance.playerlist;
                    for (int i = 0; i < list.Count; i++)
                    {
                        BaseCharacter player = list[i];
                        BuffFactory.Instance.Create(script, player, this);
                    }
                }
                break;
            default:
                break;
        }
    }

    public override void LaunchBuff(BuffScript buff)
    {
        base.LaunchBuff(buff);

        switch (buff.target)
        {
            case BuffTarget.ENEMYTEAM:
                {
                    List<BaseCharacter> list = GameMgr.Instance.npclist;
                    for (int i = 0; i < list.Count; i++)
                    {
                        // This overload skips dead characters.
                        if (list[i].isDie)
                        {
                            continue;
                        }

                        BaseCharacter npc = list[i];
                        BuffFactory.Instance.Create(buff, npc, this);
                    }
                }
                break;
            case BuffTarget.MYTEAM:
                {
                    List<BaseCharacter> list = GameMgr.Instance.playerlist;
                    for (int i = 0; i < list.Count; i++)
                    {
                        if (list[i].isDie)
                        {
                            continue;
                        }

                        BaseCharacter player = list[i];
                        BuffFactory.Instance.Create(buff, player, this);
                    }
                }
                break;
            default:
                break;
        }
    }

    public override void LaunchBuff(int index, float value)
    {
        base.LaunchBuff(index, value);

        BuffScript script = ScriptMgr.Instance.GetBuffScript(index);
        switch (script.target)
        {
            case BuffTarget.ENEMYTEAM:
                {
                    List<BaseCharacter> list = GameMgr.Instance.npclist;
                    // NPCs are visited from last to first.
                    for (int i = list.Count-1; i >= 0; i--)
                    {
                        BaseCharacter npc = list[i];
                        BuffFactory.Instance.Create(script, npc, this, value);
                    }
                }
                break;
            case BuffTarget.MYTEAM:
                {
                    List<BaseCharacter> list = GameMgr.Instance.playerlist;
                    // foreach throws if the list changes during the loop, so Create must leave
                    // playerlist as it is.
                    foreach (BaseCharacter player in list)
                    {
                        BuffFactory.Instance.Create(script, player, this, value);
                    }
                }
                break;
            default:
                break;
        }
    }
}
