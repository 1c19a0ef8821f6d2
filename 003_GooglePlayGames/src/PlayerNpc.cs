/*
 * Builds a player-team fighter from a ranking record instead of the local inventory. It faces
 * left, joins GameMgr's player list on Initialize and targets the NPC list. EquipAttach parses the
 * record's equipment, relic and collection strings and applies them through InvenMgr and
 * ItemUpstateMgr. It then adds the level bonus and dresses the sprites. The fighter keeps its own
 * world-space hp bar and may own a pet that is released with it.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerNpc : BaseCharacter
{
    PlayerParts spriteParts;
    Image hpBar;

    Pet npcPet;

    protected override void Awake()
    {
        base.Awake();

        viewDir = Vector3.left;
        charType = CharType.PLAYER;
        spriteParts = GetComponent<PlayerParts>();

        hpBar = WorldCanvas.transform.Find("hp").GetComponent<Image>();
    }

    protected override void SetHpBar()
    {
        hpBar.fillAmount = currHp / maxHp;
    }

    public void SetPet(Pet pet)
    {
        npcPet = pet;
    }


    public override void Initialize()
    {
        base.Initialize();
        GameMgr.Instance.AddPlayer(this);

        targetlist = GameMgr.Instance.npclist;

        originAttSpd = info.attspd;
        ani.SetFloat("attspd", info.attspd);
    }

    public void EquipAttach(RankingListInfo info)
    {
        string equips = info.equips; /* 장비 정보 */
        // There is one slot for each ItemParts value, and each starts as item 0 of the default
        // rating at that item's minimum value.
        int count = Enum.GetValues(typeof(ItemParts)).Length;
        ItemInfo[] its = new ItemInfo[count];
        for (int i = 0; i < its.Length; i++)
        {
            ItemInfo temp = new ItemInfo();
            temp.index = 0;
            temp.parts = (ItemParts)i;
            its[i] = temp;
        }

        // ring, necklace
        its[(int)ItemParts.NECK].index = -1;
        // Index -1 marks NECK and RING as empty, so no item data is looked up for them below.
        its[(int)ItemParts.RING].index = -1;

        for (int i = 0; i < its.Length; i++)
        {
            ItemInfo temp = its[i];
            if (temp.index != -1)
            {
                ItemScript script = ScriptMgr.Instance.GetItem(temp.parts, temp.rating, temp.index);
                temp.value = script.min;
            }
        }
        
        // Pieces are '&'-separated, one per part in ItemParts order. A trailing '&' is expected,
        // because the last piece is ignored. Within a piece, numbers are '|'-separated, the last
        // field is ignored and commas are removed before parsing. For example, "2|15|7|1,200|&"
        // gives one piece, read as rating 2, index 15, lv 7 and value 1200 for part 0.
        string[] split = equips.Split('&');
        for (int i = 0; i < split.Length - 1; i++)
        {
            string[] str = split[i].Split('|');
            Queue<int> nums = new Queue<int>();
            for (int k = 0; k < str.Length - 1; k++)
            {
                str[k] = str[k].Replace(",", string.Empty);
                nums.Enqueue(int.Parse(str[k]));
            }

            ItemInfo temp = new ItemInfo();
            temp.parts = (ItemParts)i;
            // Each piece needs at least four numbers. Then add1, awakening and add2 follow in that
            // order and are read only if present.
            temp.rating = (ItemRating)nums.Dequeue();
            temp.index = nums.Dequeue();
            temp.lv = nums.Dequeue();
            temp.value = nums.Dequeue();

            if (nums.Count > 0)
            {
                temp.add1 = nums.Dequeue();
            }

            if (nums.Count > 0)
            {
                temp.awakening = nums.Dequeue();
            }

            if (nums.Count > 0)
            {
                temp.add2 = nums.Dequeue();
            }

            // A parsed piece replaces the default slot; parts with no piece keep their default.
            its[i] = temp;
        }

        ItemInfo relics = new ItemInfo();
        relics.index = -1;
        // An empty relic string leaves index -1, meaning no relic. Otherwise only the first '&'
        // piece is read, empty fields are skipped, and its first two numbers become index and lv.
        if(string.IsNullOrEmpty(info.relics) == false)
        {
            split = info.relics.Split('&');
            string[] str = split[0].Split('|');
            Queue<int> nums = new Queue<int>();

            for (int k = 0; k < str.Length; k++)
            {
                str[k] = str[k].Replace(",", string.Empty);
                if (!string.IsNullOrEmpty(str[k]))
                {
                    nums.Enqueue(int.Parse(str[k]));
                }
            }

            relics.index = nums.Dequeue();
            relics.lv = nums.Dequeue();
        }

        // The awakening type comes from part 0 only.
        awakeningType = (ItemAwakeningType)its[0].awakening;

        /* equip apply */
        InvenMgr.Instance.EquipApply(this, its, relics);

        /* collection apply */
        List<int> completeList = new List<int>();
        List<CollectionScript> list = ScriptMgr.Instance.collectionScript;
        for (int i = 0; i < list.Count; i++)
        {
            completeList.Add(0);
        }

        // One digit per collection, where '1' means complete. A string shorter than the list
        // leaves the rest at 0; digits past the list are not read.
        string collection = info.collection; /* 보유수집품 정보 */
        // Every character read has to be a digit, or int.Parse throws.
        char[] chars = collection.ToCharArray();
        for (int i = 0; i < chars.Length && i < list.Count; i++)
        {
            completeList[i] = int.Parse(chars[i].ToString());
        }

        for (int i = 0; i < list.Count; i++)
        {
            bool complete = completeList[i] == 1;

            if (complete)
            {
                CollectionScript cs = list[i];

                ItemUpstateMgr.Instance.UpState(this, cs.type, cs.value, 1);
            }
        }

        // The info parameter hides the character's own info field here, and LvApply scales that
        // field, not this record.
        LvApply(info.lv);

        spriteParts.EquipApply(its);

        /* setting custom value */
        SetHp(0);
    }

    void LvApply(int lv)
    {
        int mul = lv / 5;

        int temp = Convert.ToInt32((float)info.hp * mul * 0.01f);
        AddHp(temp);
        temp = Convert.ToInt32((float)info.att * mul * 0.01f);
        AddAtt(temp);
        temp = Convert.ToInt32((float)info.def * mul * 0.01f);
        AddDef(temp);

        AddCritical(mul);

        info.hp += Convert.ToInt32((float)info.hp * info.hpPer * 0.01f);
        info.maxHp = info.hp;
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
        // The character is destroyed first, and then the pet from SetPet, if any, is released.
        DestroyImmediate(gameObject);
        if(npcPet != null)
        {
            npcPet.ReleasePoolMgr();
        }
    }

    public override void LaunchBuff(int index)
    {
        base.LaunchBuff(index);

        BuffScript script = ScriptMgr.Instance.GetBuffScript(index);

        // The targets are copied into a new list, so changes to GameMgr's lists while buffs are
        // created do not disturb the loop.
        List<BaseCharacter> list = new List<BaseCharacter>();

        switch (script.target)
        {
            case BuffTarget.ENEMYTEAM:
                list = new List<BaseCharacter>(GameMgr.Instance.npclist);
                break;
            case BuffTarget.MYTEAM:
                list = new List<BaseCharacter>(GameMgr.Instance.playerlist);
                break;
            // Any other target leaves the list empty, so only the base call acts.
            default:
                break;
        }

        for (int i = 0; i < list.Count; i++)
        {
            BaseCharacter player = list[i];
            // Dead characters get no buff.
            if (player.isDie)
            {
                continue;
            }
            BuffFactory.Instance.Create(script, player, this);
        }
    }

    public override void LaunchBuff(int index, float value)
    {
        // Targets are chosen, copied and filtered the same way as in LaunchBuff(int).
        base.LaunchBuff(index, value);

        BuffScript script = ScriptMgr.Instance.GetBuffScript(index);

        List<BaseCharacter> list = new List<BaseCharacter>();

        switch (script.target)
        {
            case BuffTarget.ENEMYTEAM:
                list = new List<BaseCharacter>(GameMgr.Instance.npclist);
                break;
            case BuffTarget.MYTEAM:
                list = new List<BaseCharacter>(GameMgr.Instance.playerlist);
                break;
            default:
                break;
        }

        for (int i = 0; i < list.Count; i++)
        {
            BaseCharacter player = list[i];
            if (player.isDie)
            {
                continue;
            }
            BuffFactory.Instance.Create(script, player, this);
        }
    }
}
