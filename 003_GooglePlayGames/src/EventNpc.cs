/*
 * An NPC that can drop an event pocket when hit. After the base damage handling, Util.Rand(30)
 * decides each hit whether to play a sound and enter DAMAGE. On a drop it also adds a material in
 * GameMgr, shows the pocket sprite at its position and puts one EVENT_POCKET into the inventory.
 * GameStart does nothing, and the script comes from eventNpcScript at scriptIndex.
 */
using UnityEngine;

public class EventNpc : Npc {
    public EventNpc() {
    }

    protected override void Awake() {
        base.Awake();
        viewDir = Vector3.left;
        charType = CharType.NPC;
    }

    protected override void ChangeDamaged() {
        ChangeState(CharState.DAMAGE, null);
    }

    public override void OnDamagedEffect(float att, ItemAwakeningType awakening, bool iscri = false) {
        base.OnDamagedEffect(att, awakening, iscri);

        bool isdrop = Util.Rand(30);
        if (isdrop) {
            SingletonMonoBehaviour<AudioMgr>.Instance.EffectPlay("wreee");
            ChangeDamaged();
            SingletonMonoBehaviour<GameMgr>.Instance.AddMaterial();
            var item = Singleton<ScriptMgr>.Instance.GetSprite("pocket", SpritesType.SPRITES);
            SingletonMonoBehaviour<EffectMgr>.Instance.LaunchItemGet(item, position);
            SingletonMonoBehaviour<InvenMgr>.Instance.AddMaterial((int)MaterialType.EVENT_POCKET, 1);
        }
    }


    public override void GameStart() {

    }

    public override void ScriptInit() {
        var script = Singleton<ScriptMgr>.Instance.eventNpcScript[scriptIndex];
        SetScript(script);
    }


}
