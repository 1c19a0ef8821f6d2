/*
 * Binds one SpriteRenderer to the ECharacterSlot key that CECharacter uses to find it, and in the
 * editor keeps that key in step with the GameObject's name.
 */
using UnityEngine;
using System;

[ExecuteInEditMode]
public class CECharacterSlot : CObjectBase, IDictionaryItem<ECharacterSlot> {

    [SerializeField] private ECharacterSlot _eSlot;

    private SpriteRenderer _pSpriteRenderer;
    public SpriteRenderer p_pSpriteRenderer { get { return _pSpriteRenderer; } }

    public Sprite GetCurrentSprite() {
        return _pSpriteRenderer.sprite;
    }

    public void DoChangeSprite(Sprite pSprite) {
        if(_pSpriteRenderer == null) {
            Debug.Log(name + "_pSpriteRenderer == null", this);
            return;
        }
        _pSpriteRenderer.sprite = pSprite;
    }

    #region CObjectBase
    protected override void OnAwake() {
        base.OnAwake();

        GetComponent(out _pSpriteRenderer);

        // During play the component disables itself, so the name-syncing update only matters in
        // edit mode.
        if(Application.isPlaying) {
            this.enabled = false;
        }
    }

    protected override void OnUpdate() {
        base.OnUpdate();

        if(Application.isEditor) {
            // Renaming the object to Slot_Hair sets _eSlot to Hair; a name that does not parse
            // leaves _eSlot unchanged.
            if(name != "Slot_" + _eSlot.ToString()) {
                ECharacterSlot eParsing;
                string strTest = name.Replace("Slot_", string.Empty);

                if(strTest.ConvertEnum_IgnoreError(out eParsing)) {
                    _eSlot = eParsing;
                }
            }
        }
    }
    #endregion

    #region IDictionaryItem<ECharacterSlot>
    public ECharacterSlot IDictionaryItem_GetKey() {
        return _eSlot;
    }
    #endregion
}
