/*
 * Slot enum helpers. CheckIsBodyParts tests whether the slot's name contains Body.
 * CheckHasMultipleData marks the three slots whose sprites span a run of enum values.
 */
using UnityEngine;
using System;

internal static class SEnumCharacterSlotHelper {

    public static bool CheckIsBodyParts(this ECharacterSlot eSlot) {
        return eSlot.ToString_GarbageSafe().Contains("Body");
    }

    public static bool CheckHasMultipleData(this ECharacterSlot eSlot, out ECharacterSlot eSkipSlotDest) {
        bool bIsMultipleData = false;
        // Other slots report their own value, so callers treat them as a one-slot range; Eyes, for
        // example, spans through Mouse.
        eSkipSlotDest = eSlot;
        switch(eSlot) {
            case ECharacterSlot.Eyes: {
                    bIsMultipleData = true;
                    eSkipSlotDest = ECharacterSlot.Mouse;
                }
                break;
            case ECharacterSlot.Hair: {
                    bIsMultipleData = true;
                    eSkipSlotDest = ECharacterSlot.Hair_Back;
                }
                break;
            case ECharacterSlot.Armor: {
                    bIsMultipleData = true;
                    eSkipSlotDest = ECharacterSlot.Cloak;
                }
                break;
        }

        return bIsMultipleData;
    }
}
