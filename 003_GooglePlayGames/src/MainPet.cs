/*
 * Shows a pet by switching skins on its Spine SkeletonAnimation. Set runs Init, which caches the
 * skeleton's skin list only once, and then picks a skin by its position in that list from the pet
 * script. SafeSetSkin applies it. The static SetAttach copies one slot's region attachment from a
 * named skin into another skin and onto the live slot.
 */
using UnityEngine;
using Spine.Unity;
using Spine;

public class MainPet : MonoBehaviour {
    SkeletonAnimation skeletonAnimation;
    bool isInit = false;
    ExposedList<Skin> skinsList = new ExposedList<Skin>();
   

    public void Init() {
        if(isInit) {
            return;
        }
        isInit = true;
        skeletonAnimation = GetComponent<SkeletonAnimation>();
        skinsList = skeletonAnimation.SkeletonDataAsset.GetSkeletonData(true).Skins;
    }

    public void Set(int index, int lv) {
        Init();
        var pet = Singleton<ScriptMgr>.Instance.PetScript[index];
        // Above level 10 the pet uses skin2; for example, lv 11 picks skin2 and lv 10 picks skin.
        // Both are indexes into skinsList.
        if(lv > 10) {
            SafeSetSkin(skinsList.Items[pet.skin2].Name);
        }else {
            SafeSetSkin(skinsList.Items[pet.skin].Name);
        }
    }

    private void SafeSetSkin(string skinName) {
        skeletonAnimation.Skeleton.SetSkin(skinName);
        // GetCurrent(0) is used directly, so track 0 must already have an animation when a skin is
        // set. One whose name contains Super falls back to looping Stand_1.
        TrackEntry entry = skeletonAnimation.state.GetCurrent(0);
        if (entry.Animation.Name.Contains("Super")) {
            skeletonAnimation.state.SetAnimation(0, "Stand_1", true);
        }
    }

    public static void SetAttach(SkeletonAnimation a_skeleton, Skin a_skin, string fromSkin, string a_slot) {
        Slot slot = a_skeleton.skeleton.FindSlot(a_slot);
        int slotIndex = a_skeleton.skeleton.FindSlotIndex(a_slot);
        Attachment sourceAttachment = GetAttachFromSkin(a_skeleton, fromSkin, a_slot);
        RegionAttachment newAttachment = sourceAttachment as RegionAttachment;
        if (slot != null) {
            if (newAttachment != null) {

                a_skin.AddAttachment(slotIndex, a_slot, newAttachment);
            }
            // When the source is missing or is not a RegionAttachment, newAttachment is null and
            // the slot is emptied.
            slot.Attachment = newAttachment;
        }
    }

    static Attachment GetAttachFromSkin(SkeletonAnimation a_skeleton, string fromSkin, string slot) {

        Skin sourceSkin = a_skeleton.skeleton.data.FindSkin(fromSkin);
        if (sourceSkin != null) {
            var slotIndex = a_skeleton.skeleton.FindSlotIndex(slot);
            return sourceSkin.GetAttachment(slotIndex, slot);
        } else {
            // After logging, execution falls through to return null.
            Debug.LogError("Skeleton " + a_skeleton.skeletonDataAsset.name + " Skin not found " + fromSkin + " for slot " + slot);
        }

        return null;
    }
}
