/*
 * A persistent singleton. On awake it loads every CESpriteContainer asset found in Resources,
 * initialises each one and keys them by container name; it then applies random sprite picks to
 * characters.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[RequireComponent(typeof(CCompoDontDestroyObj))]
public class CEManagerCharacterResource : CSingletonBase<CEManagerCharacterResource> {
    private Dictionary<string, CESpriteContainer> _mapSpriteContainer = new Dictionary<string, CESpriteContainer>();

    public List<CESpriteContainer> p_listSpriteContainer { get { return _mapSpriteContainer.Values.ToList(); } }

    public void DoChangeCharacterSprite_Random(List<string> listPackageName, CECharacter pCharacterTarget, ECharacterSlot eSlotTarget) {
        // Range with int bounds excludes the max, so each package is equally likely. An empty list
        // gives index 0, and the indexing throws.
        int iIndex = UnityEngine.Random.Range(0, listPackageName.Count);
        string strPackageSelected = listPackageName[iIndex];

        if(!_mapSpriteContainer.ContainKey_PrintOnError(strPackageSelected)) {
            return;
        }
        CESpriteContainer pSelectedResource = _mapSpriteContainer[strPackageSelected];

        ECharacterSlot eSlotLast;
        // eSlotLast stays eSlotTarget for single-data slots and becomes Hair_Back for Hair, so the
        // whole hair range changes. Passing true records the pick as the origin to restore.
        eSlotTarget.CheckHasMultipleData(out eSlotLast);
        pCharacterTarget.DoChangeSpriteSlot(eSlotTarget, eSlotLast, pSelectedResource.GetSpriteDataOrigin_Random(eSlotTarget), true);
    }

    #region CSingletonBase
    protected override void OnAwake() {
        base.OnAwake();

        CESpriteContainer[] arrMapResource = Resources.LoadAll<CESpriteContainer>(string.Empty);
        for(int i = 0; i < arrMapResource.Length; i++) {
            arrMapResource[i].DoInitContainer();
        }
        _mapSpriteContainer.DoAddItem<CESpriteContainer, string>(arrMapResource);
    }
    #endregion
}
