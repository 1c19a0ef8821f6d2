/*
 * Drives a Spine-animated pet that follows an owner character. Initialize loads the pet's script
 * and buff, and picks a skin and an attack interval by level. GameStart then starts the Battle
 * loop, which plays the attack on track 1, fires ActiveBuff halfway through it and returns to the
 * looping stand on track 0. PlayerDie, GameEnd, Next and OnDisable cancel pending Invokes and
 * coroutines, so a buff or stand call from an interrupted attack does not fire later. Initialize
 * has to run before GameStart.
 */
using System.Collections.Generic;
using UnityEngine;
using Spine;
using Spine.Unity;

public class Pet : MonoBehaviour
{
    SkeletonAnimation skeletonAnimation;

    BuffScript buff;
    int lv;
    BaseCharacter owner;
    PetScript script;
    
    ExposedList<Skin> skinsList = new ExposedList<Skin>();


    /// <summary>
    /// This is the pause between attacks, which Initialize resets to 2.5 seconds, or to 1.5 above
    /// level 10.
    /// </summary>
    float atttime = 2.5f;

    void Awake()
    {
        skeletonAnimation = GetComponent<SkeletonAnimation>();
        skinsList = skeletonAnimation.SkeletonDataAsset.GetSkeletonData(true).Skins;
    }

    public void Initialize(BaseCharacter _owner, int index, int _lv)
    {
        owner = _owner;
        lv = _lv;
        script = ScriptMgr.Instance.PetScript[index];
        buff = ScriptMgr.Instance.GetBuffScript()[script.buff];
        SafeSetSkin();

        Stand();

        atttime = 2.5f;
        if (lv > 10)
        {
            atttime = 1.5f;
        }
    }

    public void PlayerDie()
    {
        CancelInvoke();
        StopAllCoroutines();

        Animation("Losing_1");
    }

    public void GameStart()
    {
        StartCoroutine("Battle");
    }

    void OnDisable()
    {
        CancelInvoke();
        StopAllCoroutines();
    }

    public void ReleasePoolMgr()
    {
        DestroyImmediate(gameObject);
    }

    public void GameEnd()
    {
        CancelInvoke();
        StopAllCoroutines();
        Stand();
    }

    public void Next()
    {
        CancelInvoke();
        StopAllCoroutines();
        Stand();
    }
    /* battle coroutine */
    System.Collections.IEnumerator Battle()
    {
        // The first attack comes one second after GameStart.
        float time = 1f;

        while (true)
        {
            time -= Time.deltaTime;
            if (time <= 0f)
            {
                Attack();

                TrackEntry t = skeletonAnimation.state.GetCurrent(1);
                float anitime = t.AnimationEnd;
                // The next attack waits for the whole animation plus the pause: a 1.2 second
                // animation at level 12 gives 1.2 + 1.5 = 2.7 seconds.
                time = atttime + anitime;
                Invoke("ActiveBuff", anitime / 2f);
                Invoke("Stand", anitime);
            }
            yield return null;
        }
    }

    void Walk()
    {
        Animation("Walk_1", false, 1);
    }

    void Attack()
    {
        Animation(script.attanimation, false, 1);
    }

    /* animation func */
    void Animation(string s, bool loop = false, int index = 0)
    {
        skeletonAnimation.state.SetAnimation(index, s, loop);
    }

    void Stand()
    {
        Animation("Stand_1", true);
    }

    public void ActiveBuff()
    {
        // The buff grows linearly with level: base value 10, add 2 and level 5 give 10 + 5 * 2 =
        // 20, which goes to the owner's LaunchBuff(index, value).
        float buffcurValue = buff.value;
        float eachlv = script.add;
        float value = buffcurValue + lv * eachlv;

        owner.LaunchBuff(buff.index, value);
    }


    void SafeSetSkin()
    {
        // Above level 10 the pet uses its second skin; both fields index into the skeleton data's
        // skin list.
        if (lv > 10)
        {
            SafeSetSkin(skinsList.Items[script.skin2].Name);
        }
        else
        {
            SafeSetSkin(skinsList.Items[script.skin].Name);
        }
    }

    void SafeSetSkin(string skinName)
    {
        skeletonAnimation.Skeleton.SetSkin(skinName);
        var track = skeletonAnimation.state.GetCurrent(0);
        if (track.Animation.Name.Contains("Super"))
        {
            skeletonAnimation.state.SetAnimation(0, "Stand_1", true);
        }
    }

    /// <summary>
    /// If the slot exists, this copies the attachment that skin fromSkin holds for a_slot into
    /// a_skin and shows it on that slot; a missing skin or a non-region attachment leaves the slot
    /// empty and a_skin unchanged.
    /// </summary>
    public static void SetAttach(SkeletonAnimation a_skeleton, Skin a_skin, string fromSkin, string a_slot)
    {
        var slot = a_skeleton.skeleton.FindSlot(a_slot);
        var slotIndex = a_skeleton.skeleton.FindSlotIndex(a_slot);
        var attachment = GetAttachFromSkin(a_skeleton, fromSkin, a_slot);
        var att = attachment as RegionAttachment;

        if (slot != null)
        {
            if (att != null)
            {
                // if the external skin being copied has attachments, copy them to the new external skin
                a_skin.AddAttachment(slotIndex, a_slot, att);
            }
            slot.Attachment = att;
        }
    }

    static Attachment GetAttachFromSkin(SkeletonAnimation a_skeleton, string fromSkin, string slot)
    {
        // Returns null when no skin has that name.
        Skin skin = a_skeleton.skeleton.data.FindSkin(fromSkin);
        if (skin != null)
        {
            int slotIndex = a_skeleton.skeleton.FindSlotIndex(slot);
            return skin.GetAttachment(slotIndex, slot);
        }
        else
        {
            return null;
        }
    }
}
