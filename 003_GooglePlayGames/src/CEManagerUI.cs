/*
 * UGUI manager with two panels that opens the character editor panel as its default.
 */
using UnityEngine;
using DG.Tweening;

public class CEManagerUI : CManagerUGUIBase<CEManagerUI, CEManagerUI.EUIPanel, EUIImage> {

    public enum EUIPanel {
        CEUIPanel_CharacterEditor,
        CEUIPanel_ColorPick
    }

    #region Method
    protected override void OnDefaultPanelShow() {
        DoShowHide_Panel(EUIPanel.CEUIPanel_CharacterEditor, true);
    }
    #endregion
}
