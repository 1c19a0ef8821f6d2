/*
 * Builds an enemy-side fighter from a ranking record. It is typed NPC, faces left, joins GameMgr's
 * NPC list on Initialize and targets the player list. EquipAttach follows the same path as
 * PlayerNpc: the equipment and relic strings become ItemInfo, the collection digits go to
 * ItemUpstateMgr, and then the level bonus and sprites are applied. Its buff targets are mirrored,
 * so ENEMYTEAM means the player list and MYTEAM means the NPC list.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class PvPNpc : BaseCharacter
{
    PlayerParts spriteParts;

    Pet npcPet;

    protected override void Awake()
    {
        base.Awake();

        viewDir = Vector3.left;
        charType = CharType.NPC;
        spriteParts = GetComponent<PlayerParts>();
    }

    public void SetPet(Pet pet)
    {
        npcPet = pet;
    }

    public override void Initialize()
    {
        base.Initialize();
        GameMgr.Instance.AddNpc(this);

        targetlist = GameMgr.Instance.playerlist;

        originAttSpd = info.attspd;
        ani.SetFloat("attspd", info.attspd);
    }

    public void EquipAttach(RankingListInfo info)
    {
        string equips = info.equips; /* 장비 정보 */
        int count = System.Enum.GetValues(typeof(ItemParts)).Length;
        // The array is sized to the ItemParts enum, and every part starts as item 0 with its
        // minimum value.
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
        // NECK and RING start at -1, which keeps them out of the minimum-value lookup.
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

        // Parts are '&'-separated in ItemParts order, and a trailing '&' is expected because the
        // final piece is dropped. In each piece the numbers are '|'-separated, the final field is
        // dropped and commas are stripped. A piece such as "1|4|3|500|" gives rating 1, index 4,
        // lv 3 and value 500.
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
            // The first four numbers are required; add1, awakening and add2 are optional and are
            // read in that order.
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

            // Parts without a piece keep their defaults.
            its[i] = temp;
        }

        ItemInfo relics = new ItemInfo();
        relics.index = -1;
        // An empty relic string keeps index -1, meaning no relic. Otherwise the first two
        // non-empty numbers of the first piece become index and lv.
        if (string.IsNullOrEmpty(info.relics) == false)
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

        // Part 0 alone sets the awakening type.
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

        // One digit per collection, where '1' means complete. Missing digits count as 0; digits
        // past the list are not read.
        string collection = info.collection; /* 보유수집품 정보 */
        // Each character read goes through int.Parse, so it has to be a digit.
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

        // The level comes from the record, but LvApply scales this character's info field, which
        // the info parameter hides in this method.
        LvApply(info.lv);

        spriteParts.EquipApply(its);

        /* setting custom value */
        SetHp(0);
    }

    void LvApply(int lv)
    {
        // Each full 5 levels adds 1% to hp, att and def and 1 critical, so level 14 gives 2.
        int mul = lv / 5;

        int temp = System.Convert.ToInt32((float)info.hp * mul * 0.01f);
        AddHp(temp);
        temp = System.Convert.ToInt32((float)info.att * mul * 0.01f);
        AddAtt(temp);
        temp = System.Convert.ToInt32((float)info.def * mul * 0.01f);
        AddDef(temp);

        AddCritical(mul);

        // hpPer is added as a percentage of hp at this point, and maxHp follows hp.
        info.hp += System.Convert.ToInt32((float)info.hp * info.hpPer * 0.01f);
        info.maxHp = info.hp;
    }

    public override void OnDie()
    {
        base.OnDie();
        ChangeState(CharState.DEAD, null);

        // Death is reported through NpcDie, since this fighter is on the NPC side.
        GameMgr.Instance.NpcDie(this);
        Invoke("DieToIdleAni", 1f);
    }

    protected override void ReleasePoolMgr()
    {
        base.ReleasePoolMgr();
        DestroyImmediate(gameObject);
        // The pet assigned through SetPet goes together with this fighter.
        if (npcPet != null)
        {
            npcPet.ReleasePoolMgr();
        }
    }

    public override void LaunchBuff(int index)
    {
        base.LaunchBuff(index);

        BuffScript script = ScriptMgr.Instance.GetBuffScript(index);

        // The chosen team is copied, so the loop stays valid even if GameMgr's lists change while
        // buffs are created.
        List<BaseCharacter> list = new List<BaseCharacter>();

        switch (script.target)
        {
            case BuffTarget.ENEMYTEAM:
                // This is mirrored from the player side: the enemy team is the player list.
                list = new List<BaseCharacter>(GameMgr.Instance.playerlist);
                break;
            case BuffTarget.MYTEAM:
                list = new List<BaseCharacter>(GameMgr.Instance.npclist);
                break;
            default:
                break;
        }

        for (int i = 0; i < list.Count; i++)
        {
            BaseCharacter player = list[i];
            // Dead characters are skipped.
            if (player.isDie)
            {
                continue;
            }
            BuffFactory.Instance.Create(script, player, this);
        }
    }

    public override void LaunchBuff(int index, float value)
    {
        // The targets are chosen, copied and filtered for dead characters as in LaunchBuff(int).
        base.LaunchBuff(index, value);

        BuffScript script = ScriptMgr.Instance.GetBuffScript(index);

        List<BaseCharacter> list = new List<BaseCharacter>();

        switch (script.target)
        {
            case BuffTarget.ENEMYTEAM:
                list = new List<BaseCharacter>(GameMgr.Instance.playerlist);
                break;
            case BuffTarget.MYTEAM:
                list = new List<BaseCharacter>(GameMgr.Instance.npclist);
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
