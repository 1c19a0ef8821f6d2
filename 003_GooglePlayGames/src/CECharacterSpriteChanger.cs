/*
 * Swaps character sprites per animation: inspector entries map an animation to slot and sprite
 * pairs, and the owner's animation event applies them. Any animation without entries restores the
 * recorded origin sprites instead. Origins are captured in OnStart from the slots' current
 * sprites, after CECharacter has built its slot map in OnAwake. DoSetOriginSprite replaces an
 * origin whenever the character gets a new base sprite.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CECharacterSpriteChanger : CObjectBase {

    [System.Serializable] 
    public class SSpriteChangeInfo {
        public ECharacterSlot eSlotTarget;
        public Sprite pSprite;
    }

    [System.Serializable]
    public class SSpriteChangeInfoList : IDictionaryItem<ECEAnimationName> {
        public ECEAnimationName eAnimationTarget;

        [ CAttributeMultipleElementTitle("eSlotTarget")]
        public List<SSpriteChangeInfo> listChangeInfo;

        #region IDictionaryItem<ECEAnimationName>
        public ECEAnimationName IDictionaryItem_GetKey() {
            return eAnimationTarget;
        }
        #endregion
    }

    private CECharacter _pCharacterOwner;

    [ CAttributeMultipleElementTitle("eAnimationTarget")]
    public List<SSpriteChangeInfoList> p_listChangeInfo = new List<SSpriteChangeInfoList>();

    private Dictionary<ECEAnimationName, SSpriteChangeInfoList> _mapChangeInfo = new Dictionary<ECEAnimationName, SSpriteChangeInfoList>();
    private Dictionary<ECharacterSlot, Sprite> _mapSpriteOrigin = new Dictionary<ECharacterSlot, Sprite>();

    /// <summary>
    /// Called when a sprite becomes the new base; for Eyes it also snapshots the Eyeball slot's
    /// current sprite. It may run before OnStart, hence the lazy owner lookup.
    /// </summary>
    public void DoSetOriginSprite(ECharacterSlot eSlot, Sprite pSprite) {
        _mapSpriteOrigin[eSlot] = pSprite;

        if(eSlot == ECharacterSlot.Eyes) {
            if(_pCharacterOwner == null) {
                GetComponent<CECharacter>(out _pCharacterOwner);
            }
            _mapSpriteOrigin[ECharacterSlot.Eyeball] = _pCharacterOwner.GetCharacterSlot(ECharacterSlot.Eyeball).GetCurrentSprite();
        }
    }

    #region CObjectBase
    protected override void OnStart() {
        base.OnStart();
       
        // Indexes the inspector list by each entry's animation key for lookup in the event
        // handler.
        _mapChangeInfo.DoAddItem(p_listChangeInfo);
        _pCharacterOwner = GetComponent<CECharacter>();

        _pCharacterOwner.p_Event_OnChangeAnimation += CECharacterEmotionChanger_p_Event_OnChangeAnimation;

        for(int i = 0; i < p_listChangeInfo.Count; i++) {
            SSpriteChangeInfoList infoList = p_listChangeInfo[i];
            for(int j = 0; j < infoList.listChangeInfo.Count; j++) {
                ECharacterSlot eSlot = infoList.listChangeInfo[j].eSlotTarget;
                // Skips slots already recorded, so origins set earlier through DoSetOriginSprite
                // are kept rather than overwritten with the current sprite.
                if(!_mapSpriteOrigin.ContainsKey(eSlot)) {
                    _mapSpriteOrigin.Add(eSlot, _pCharacterOwner.GetCharacterSlot(eSlot).GetCurrentSprite());

                    if(eSlot == ECharacterSlot.Eyes && !_mapSpriteOrigin.ContainsKey(ECharacterSlot.Eyeball)) {
                        _mapSpriteOrigin.Add(ECharacterSlot.Eyeball, _pCharacterOwner.GetCharacterSlot(ECharacterSlot.Eyeball).GetCurrentSprite());
                    }
                }
            }
        }
    }
    #endregion

    #region Evnet
    private void CECharacterEmotionChanger_p_Event_OnChangeAnimation(ECEAnimationName eAnimationName) {
        if(_mapChangeInfo.ContainsKey(eAnimationName)) {
            SSpriteChangeInfoList infoList = _mapChangeInfo[eAnimationName];
            for(int i = 0; i < infoList.listChangeInfo.Count; i++) {
                SSpriteChangeInfo changeInfo = infoList.listChangeInfo[i];
                _pCharacterOwner.DoChangeSpriteSlot(changeInfo.eSlotTarget, changeInfo.pSprite);

                // Changing Eyes to an override clears the Eyeball sprite; the restore branch puts
                // it back from the recorded origin.
                if(changeInfo.eSlotTarget == ECharacterSlot.Eyes) {
                    _pCharacterOwner.DoChangeSpriteSlot(ECharacterSlot.Eyeball, null);
                }
            }
        } else {
            // Restores every recorded slot, which covers slots touched by any configured
            // animation, not only the last one played.
            foreach(KeyValuePair<ECharacterSlot, Sprite> pair in _mapSpriteOrigin) {
                _pCharacterOwner.DoChangeSpriteSlot(pair.Key, pair.Value);

                if(pair.Key == ECharacterSlot.Eyes && _mapSpriteOrigin.ContainsKey(ECharacterSlot.Eyeball)) {
                    _pCharacterOwner.DoChangeSpriteSlot(ECharacterSlot.Eyeball, _mapSpriteOrigin[ECharacterSlot.Eyeball]);
                }
            }
        }
    }
    #endregion
}
