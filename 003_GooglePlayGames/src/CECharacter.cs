/*
 * Composes a layered sprite character. On awake it gathers every CECharacterSlot under it into a
 * map keyed by slot, and callers then swap sprites on one slot or across a run of consecutive
 * slots. Animation requests go to the required CAnimatorController and then raise
 * p_Event_OnChangeAnimation. The required CECharacterSpriteChanger listens to that event to swap
 * or restore sprites. A change flagged as origin is also recorded in the sprite changer as the
 * sprite to restore.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[RequireComponent(typeof(CAnimatorController))]
[RequireComponent(typeof(CECharacterSpriteChanger))]
public class CECharacter : CObjectBase {

    protected CAnimatorController _pAnimator;
    protected CECharacterSpriteChanger _pSpriteChanger;

    protected Dictionary<ECharacterSlot, CECharacterSlot> _mapSpriteSlot = new Dictionary<ECharacterSlot, CECharacterSlot>();
    protected List<SpriteRenderer> _listSpriteRendererSkin = new List<SpriteRenderer>();

    public event System.Action<ECEAnimationName> p_Event_OnChangeAnimation;
    /// <summary>
    /// Builds a new array from the list on each read.
    /// </summary>
    public SpriteRenderer[] p_arrSpriteRendererSkin { get { return _listSpriteRendererSkin.ToArray(); } }

    /// <summary>
    /// Applies a picked sprite to eSlot. When the sprite belongs to a container, it also fills each
    /// following slot up to eSlotLast with the sprite named prefix_slot. It returns early when the
    /// data is null or eSlot has no slot.
    /// </summary>
    public void DoChangeSpriteSlot(ECharacterSlot eSlot, ECharacterSlot eSlotLast, CESpriteContainer.SDropDownDataSprite pDataSprite, bool bChangerOriginSprite, bool bPrintLogOnError = false) {
        if(pDataSprite == null) {return;}
        CECharacterSlot pSlot = GetCharacterSlot(eSlot, bPrintLogOnError);
        if(pSlot == null) {return;}

        CESpriteContainer pContainer = pDataSprite.pContainerOwner;
        if(pContainer == null) {
            DoChangeSpriteSlot(eSlot, pDataSprite.pSprite, bChangerOriginSprite, bPrintLogOnError);
            return;
        }

        // Body Parts Prefix 
        string strOrigin = pDataSprite.pSprite.name.Replace("_" + eSlot.ToString_GarbageSafe(), string.Empty);
        // Example: sprite Visual8_Hair on slot Hair gives the prefix Visual8, and the first slot
        // takes the picked sprite itself.
        DoChangeSpriteSlot(eSlot, pDataSprite.pSprite, bChangerOriginSprite, bPrintLogOnError);
        ECharacterSlot eSlotCurrent = eSlot;
        // The post-increment compares the old value, so with eSlot A and eSlotLast A+2 the body
        // runs for A+1 and A+2 and then stops. With eSlotLast equal to eSlot it runs zero times.
        while(eSlotCurrent++ != eSlotLast) {
            string strSpriteBodyPartsName = strOrigin + "_" + eSlotCurrent.ToString_GarbageSafe();
            DoChangeSpriteSlot(eSlotCurrent, pContainer.GetSprite(eSlot, strSpriteBodyPartsName), bChangerOriginSprite, bPrintLogOnError);
        }
    }

    public void DoChangeSpriteSlot(ECharacterSlot eSlot, Sprite pSprite, bool bChangeOrigin = false, bool bPrintLogOnError = false) {
        CECharacterSlot pSlot = GetCharacterSlot(eSlot, bPrintLogOnError);
        if(pSlot != null) {
            pSlot.DoChangeSprite(pSprite);

            if(bChangeOrigin) {
                _pSpriteChanger.DoSetOriginSprite(eSlot, pSprite);
            }
        }
    }

    public void DoPlayAnimation(ECEAnimationName eAnimation, System.Action OnFinishAnimation = null) {
        _pAnimator.DoPlayAnimation(eAnimation, OnFinishAnimation);

        if(p_Event_OnChangeAnimation != null) {
            p_Event_OnChangeAnimation(eAnimation);
        }
    }

    public void DoPlayAnimation_Loop(ECEAnimationName eAnimation) {
        _pAnimator.DoPlayAnimation_Loop(eAnimation);

        if(p_Event_OnChangeAnimation != null) {
            p_Event_OnChangeAnimation(eAnimation);
        }
    }

    public CECharacterSlot GetCharacterSlot(ECharacterSlot eSlot, bool bPrintLogOnError = false) {
        if(_mapSpriteSlot.ContainsKey(eSlot)) {
            return _mapSpriteSlot[eSlot];
        } else {
            if(bPrintLogOnError) {
                Debug.Log("CE Error - Not Found Character Slot " + eSlot, this);
            }
            return null;
        }
    }

    protected override void OnAwake() {
        base.OnAwake();

        GetComponent(out _pAnimator);
        GetComponent(out _pSpriteChanger);
        _pAnimator.EventOnAwake();

        CECharacterSlot[] arrSlot = GetComponentsInChildren<CECharacterSlot>(true);
        _mapSpriteSlot.DoAddItem<CECharacterSlot, ECharacterSlot>(arrSlot, this);

        // Every slot from Body up to but excluding Hair must exist as a child: a missing one
        // returns null and the renderer access throws. Head is then added on its own.
        for(ECharacterSlot eSlot = ECharacterSlot.Body; eSlot != ECharacterSlot.Hair; eSlot++) {
            _listSpriteRendererSkin.Add(GetCharacterSlot(eSlot).p_pSpriteRenderer);
        }
        _listSpriteRendererSkin.Add(GetCharacterSlot(ECharacterSlot.Head).p_pSpriteRenderer);
    }
}
