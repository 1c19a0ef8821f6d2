/*
 * Holds one package's sprites, grouped per character slot in a serialized list that editor tooling
 * fills through EventRegist_DropDownData. DoInitContainer must run before lookups. It builds one
 * map from slot and sprite name to sprite and another from slot to all of that slot's sprites.
 * Dropdown queries and random picks read the serialized list directly and leave out sub-resources,
 * meaning names containing _L, _R, Hair_Side or Eyeball, so only primary parts are offered.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CESpriteContainer : CObjectBase, IDictionaryItem<string> {

    [Serializable] public class SDropDownDataSprite : CUGUIDropDown.SDropDownData {
        public Sprite pSprite;
        public CESpriteContainer pContainerOwner;

        public SDropDownDataSprite(string strName, bool bIsHeader) : base(strName, bIsHeader) {

        }
    }

    [Serializable] public class SDropDownDataSpriteList {
        public string strSlot;
        public List<SDropDownDataSprite> listData = new List<SDropDownDataSprite>();

        /// <summary>
        /// The slot is stored as its enum name and parsed back on each read of eSlot.
        /// </summary>
        public SDropDownDataSpriteList(ECharacterSlot eCharacterSlot, List<SDropDownDataSprite> listDropDownData) {
            listData = listDropDownData;
            strSlot = eCharacterSlot.ToString();
        }

        public ECharacterSlot eSlot {
            get { return strSlot.ConvertEnum<ECharacterSlot>(); }
        }
    }

    private bool _bIsInit = false;

    [Header("For Debug")]
    public List<SDropDownDataSpriteList> p_listSprite = new List<SDropDownDataSpriteList>();
    
    private Dictionary<ECharacterSlot, List<Sprite>> _mapSpriteList = new Dictionary<ECharacterSlot, List<Sprite>>();
    private Dictionary<KeyValuePair<ECharacterSlot, string>, Sprite> _mapSprite_String = new Dictionary<KeyValuePair<ECharacterSlot, string>, Sprite>();

    private List<CUGUIDropDown.SDropDownData> _listDropDownDataAll = new List<CUGUIDropDown.SDropDownData>();

    public void DoInitContainer() {
        // Clearing first lets a repeated call rebuild the maps instead of hitting duplicate keys.
        // Within one call, a repeated slot and name pair makes Add throw.
        _mapSprite_String.Clear();
        _mapSpriteList.Clear();

        for(int i = 0; i < p_listSprite.Count; i++) {
            SDropDownDataSpriteList pSpriteList = p_listSprite[i];
            ECharacterSlot eSlot = pSpriteList.eSlot;

            for(int j = 0; j < pSpriteList.listData.Count; j++) {
                _mapSprite_String.Add(new KeyValuePair<ECharacterSlot, string>(eSlot, pSpriteList.listData[j].strName), pSpriteList.listData[j].pSprite);

                // A slot's list is created only when it gets its first sprite, so every list in
                // the map is non-empty.
                if(!_mapSpriteList.ContainsKey(eSlot)) {
                    _mapSpriteList.Add(eSlot, new List<Sprite>());
                }
                _mapSpriteList[eSlot].Add(pSpriteList.listData[j].pSprite);
            }
        }
    }

    // Ex. Slot = Hair, SpriteName = Visual8
    public Sprite GetSprite(ECharacterSlot eCharacterSlot, string strSpriteName) {
        // Returns the sprite under the exact slot and name pair, or null when none is registered.
        KeyValuePair<ECharacterSlot, string> pKeyValue = new KeyValuePair<ECharacterSlot, string>(eCharacterSlot, strSpriteName);

        ECharacterSlot eSlotSkipDest;
        if(eCharacterSlot.CheckHasMultipleData(out eSlotSkipDest)) {
            if(_mapSprite_String.ContainsKey(pKeyValue)) {
                return _mapSprite_String[pKeyValue];
            } else {
                return null;
            }
        } else {
            if(_mapSprite_String.ContainsKey(pKeyValue)) {
                return _mapSprite_String[pKeyValue];
            }
        }

        return null;
    }

    public Sprite GetSprite_Random(ECharacterSlot eCharacterSlot) {
        if(_mapSpriteList.ContainsKey(eCharacterSlot)) {
            List<Sprite> lisetSprite = _mapSpriteList[eCharacterSlot];
            // Picks uniformly; a slot without sprites returns null below.
            int iRandom = UnityEngine.Random.Range(0, lisetSprite.Count);
            return _mapSpriteList[eCharacterSlot][iRandom];
        }

        return null;
    }

    public SDropDownDataSprite GetSpriteDataOrigin_Random(ECharacterSlot eCharacterSlot) {
        SDropDownDataSpriteList pDataList = FindDataList(eCharacterSlot);

        if(pDataList == null) {
            return null;
        }

        List<SDropDownDataSprite> listDropDownData = pDataList.listData;
        
        // Draws until a name is not a sub-resource, so the slot's list needs at least one primary
        // entry. An empty list makes the indexing throw.
        while(true) {
            int iRandom = UnityEngine.Random.Range(0, listDropDownData.Count);
            string strName = listDropDownData[iRandom].strName;

            if(CheckIsSubResource(strName)) { continue; }
            return listDropDownData[iRandom];
        }
    }

    public List<CUGUIDropDown.SDropDownData> GetDropDownData(ECharacterSlot eCharacterSlot) {
        SDropDownDataSpriteList pDataList = FindDataList(eCharacterSlot);

        if(pDataList == null) {
            return null;
        }

        // The same list instance is cleared and returned on every call, so a caller holding an
        // earlier result sees it change.
        _listDropDownDataAll.Clear();
        // The first entry is a header named after this container.
        _listDropDownDataAll.Add(new CUGUIDropDown.SDropDownData(IDictionaryItem_GetKey(), true));

        List<SDropDownDataSprite> listDropDownData = pDataList.listData;
        ECharacterSlot eSlotSkipDest;
        // Body and multi-part slots hide sub-resources so only primary parts appear; other slots
        // list every entry.
        if(eCharacterSlot == ECharacterSlot.Body || eCharacterSlot.CheckHasMultipleData(out eSlotSkipDest)) {
            for(int i = 0; i < listDropDownData.Count; i++) {
                string strName = listDropDownData[i].strName;
                if(CheckIsSubResource(strName)) { continue; }

                _listDropDownDataAll.Add(listDropDownData[i]);
            }
        } else {
            for(int i = 0; i < listDropDownData.Count; i++) {
                _listDropDownDataAll.Add(listDropDownData[i]);
            }
        }

        return _listDropDownDataAll;
    }

    #region Inner
    private SDropDownDataSpriteList FindDataList(ECharacterSlot eCharacterSlot) {
        SDropDownDataSpriteList pDataList = null;
        // Returns the first list whose slot matches, or null.
        for(int i = 0; i < p_listSprite.Count; i++) {
            if(p_listSprite[i].eSlot == eCharacterSlot) {
                pDataList = p_listSprite[i];
                break;
            }
        }

        return pDataList;
    }

    private bool CheckIsSubResource(string strName) {
        return strName.Contains("_L") || strName.Contains("_R") || strName.Contains(ECharacterSlot.Hair_Side.ToString_GarbageSafe()) || strName.Contains(ECharacterSlot.Eyeball.ToString_GarbageSafe());
    }
    #endregion

    #region For Editor Resource Creation

    public void EventRegist_DropDownData(ECharacterSlot eCharacterSlot, List<SDropDownDataSprite> listDropDownData) {
        p_listSprite.Add(new SDropDownDataSpriteList(eCharacterSlot, listDropDownData));
    }
    #endregion

    #region IDictionaryItem<string>
    public string IDictionaryItem_GetKey() {
        // The asset name is both the manager's lookup key and the dropdown header text.
        return name;
    }
    #endregion
}
