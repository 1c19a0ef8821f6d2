/*
 * Applies one ability bonus to a character by sending its AbilityType to the matching
 * BaseCharacter add method, scaled by multi. Types with no case are ignored.
 */
using UnityEngine;
using System;

public class ItemUpstateMgr : Singleton<ItemUpstateMgr> 
{
    /// <summary>
    /// multi multiplies the value before it is applied. For example, value 1.5 with multi 3 adds
    /// 4.5.
    /// </summary>
    public void UpState (BaseCharacter player, AbilityType type, float value, int multi = 1)
    {
        switch(type)
        {
            // Flat attack, defence and HP are whole numbers. Convert.ToInt32 rounds to the nearest
            // integer, with halves going to the even number, so 2.5 becomes 2 and 3.5 becomes 4.
            case AbilityType.ATT:
                player.AddAtt(Convert.ToInt32(value * multi));
                break;

            // The remaining types receive the float product unchanged, so fractional values are
            // kept.
            case AbilityType.ATT_PER:
                player.AddAttPer(value * multi);
                break;

            case AbilityType.DEF:
                player.AddDef(Convert.ToInt32(value * multi));
                break;

            case AbilityType.DEF_PER:
                player.AddDefPer(value * multi);
                break;

            case AbilityType.CRI:
                player.AddCritical(value * multi);
                break;

            case AbilityType.CRI_CHANCE:
                player.AddCriChance(value * multi);
                break;

            case AbilityType.PENETRATE:
                player.AddPenetrate(value * multi);
                break;

            case AbilityType.GOLD:
                player.AddGold(value * multi);
                break;

            case AbilityType.AVOID:
                player.AddAvoid(value * multi);
                break;

            case AbilityType.HP_PER:
                player.AddHpPer(value * multi);
                break;

            case AbilityType.HP:
                player.AddHp(Convert.ToInt32(value * multi));
                break;

            case AbilityType.ATT_SPD:
                player.AddAttSpd(value * multi);
                break;

            case AbilityType.DOUBLE:
                player.AddDouble(value * multi);
                break;

            case AbilityType.COUNTER:
                player.AddCounter(value * multi);
                break;

            case AbilityType.DEX:
                player.AddDex(value * multi);
                break;

            case AbilityType.MAX_DAMAGE:
                player.AddMaxDamage(value * multi);
                break;

            case AbilityType.STUN_TOLERANCE:
                player.AddStunTolerance(value * multi);
                break;
        }
    }
}
