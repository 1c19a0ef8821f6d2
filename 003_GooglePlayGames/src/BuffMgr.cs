/*
 * Holds one character's active buffs and ages them every frame. Active skips a buff whose script
 * index, value and time all match one already present. Otherwise it calls the buff's Active hook,
 * stores it and reports it to IngameUI with the owner's charType. Update, DeactiveBuff and Clear
 * all call DeActive before removing a buff.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuffMgr : MonoBehaviour {
    BaseCharacter owner;
    public List<Buff> buffList = new List<Buff>();



    private void Awake() {
        owner = GetComponent<BaseCharacter>();        
    }


    public void Update() {
        // i advances only when the buff is kept, because RemoveAt shifts the next buff into slot
        // i. If A expires, B moves to index 0 and is still updated this frame. An expiring buff
        // gets its Update before it is removed.
        for (int i = 0; i < buffList.Count; ) {
            Buff buff = buffList[i];
            buff.Update();
            buff.time -= Time.deltaTime;
            if (buff.time <= 0) {
                buff.DeActive();
                buffList.RemoveAt(i);
                continue;
            }
            ++i;
        }
    }


    public void DeactiveBuff(BuffType type) {
        Buff buff = buffList.Find(b => b.type == type);
        if (buff != null) {
            buff.DeActive();
            buffList.Remove(buff);
        }
    }


    public void Clear() {
        for (int i = 0; i < buffList.Count; ++i) {
            buffList[i].DeActive();
        }
        buffList.Clear();
    }



    public bool IsActive(int index) {
        Buff buff = buffList.Find(b => b.script.index == index);
        return buff == null ? false : true;
    }

    public bool IsActive(BuffType type) {
        Buff buff = buffList.Find(b => b.script.type == type);
        return buff == null ? false : true;
    }


    public void Active(Buff add) {
        Buff buff = buffList.Find(b => b.script.index == add.script.index
        && b.script.value == add.script.value
        && b.script.time == add.script.time);
        if (buff != null) {
            return;
        }
        add.Active();
        buffList.Add(add);
        SingletonMonoBehaviour<IngameUI>.Instance.ActiveBuff(add.script, owner.charType);
    }




}
