/*
 * Builds Buff objects from a BuffScript, the character that receives the buff (owner) and the one
 * that casts it. Both Create overloads end in CreateBuff, which passes the built buff to the
 * owner's BuffMgr.Active. The four-argument overload first builds a new BuffScript from the given
 * one and sets value on that new object, so the caller's script keeps its own value field.
 */
using UnityEngine;

public class BuffFactory : Singleton<BuffFactory> {
    public BuffFactory() {

    }

    /// <summary>
    /// Because value differs per call, BuffMgr.Active treats two casts of the same index with
    /// different values as separate buffs. For example, index 3 with value 10 and then value 20
    /// adds both, while a repeat with value 10 and the same time is dropped.
    /// </summary>
    public void Create(BuffScript script, BaseCharacter owner, BaseCharacter caster, float value) {
        BuffScript buffscript = new BuffScript(script);
        buffscript.value = value;
        CreateBuff(buffscript, owner, caster);
    }

    /// <summary>
    /// No new script is built here; the given object is handed on unchanged.
    /// </summary>
    public void Create(BuffScript script, BaseCharacter owner, BaseCharacter caster) {
        CreateBuff(script, owner, caster);
    }

    /// <summary>
    /// Maps script.type to its Buff subclass and hands it to the owner's BuffMgr. Types from
    /// PENETRATE down, and any type not listed, build nothing and leave buff null.
    /// </summary>
    private void CreateBuff(BuffScript script, BaseCharacter owner, BaseCharacter caster) {
        Buff buff = null;
        switch (script.type) {
            case BuffType.ATT_SPD:
            buff = new BuffAttSpd(script, owner, caster);
            break;
            case BuffType.VOMITING:
            buff = new BuffVomiting(script, owner, caster);
            break;
            case BuffType.DEF:
            buff = new BuffDef(script, owner, caster);
            break;
            case BuffType.ATT:
            buff = new BuffAtt(script, owner, caster);
            break;
            case BuffType.DOT:
            buff = new BuffDot(script, owner, caster);
            break;
            case BuffType.STUN:
            buff = new BuffStun(script, owner, caster);
            break;
            case BuffType.CRI_CHANCE:
            buff = new BuffCriChance(script, owner, caster);
            break;
            case BuffType.MY_CHAR_LV_ATT_PERCENT_DOT:
            buff = new BuffMyCharLvAttPercentDot(script, owner, caster);
            break;
            case BuffType.INVICIBLE:
            buff = new BuffInvicible(script, owner, caster);
            break;
            case BuffType.AVOID:
            buff = new BuffAvoid(script, owner, caster);
            break;
            case BuffType.PENETRATE:
            break;
            case BuffType.CRIT:
            break;
            case BuffType.PLAYER_ATT:
            break;
            case BuffType.HEAL_HP:
            break;
            case BuffType.RECOVER_SKILL:
            break;
            case BuffType.PLAYER_HP:
            break;
            case BuffType.STUN_DEF:
            break;
            case BuffType.CONTINUE_DOT:
            break;
            case BuffType.EVERY_CONTINUE_DOT:
            break;
            default:
            break;
        }

        // GetComponent runs on each creation, so the owner's GameObject must carry a BuffMgr for
        // the buff to take effect.
        if (buff != null) {
            owner.GetComponent<BuffMgr>().Active(buff);
        }
    }
}
