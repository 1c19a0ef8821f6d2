/*
 * Runs a CollectingAnimation for one collected item, using the item's sprite, a start at UImgr's
 * goldDropDest and a target at UImgr's popPosition.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class MyCollectingEffectController : MonoBehaviour
{
    CollectingAnimation animation;
    Image image;
    public CollectingAnimation.PLAY_SOUND_MODE _playSoundMode;

   
    public float _emissionRate = 0.2f;
    void Awake()
    {
        animation = GetComponent<CollectingAnimation>();
        image = GetComponent<Image>();

    }

    public void Init(Vector3 position, Sprite sprite, Action func = null)
    {
        Transform dest = UImgr.Instance.popPosition;
        // popPosition is a single UImgr transform. Each call moves it to the screen-space point of
        // the given world position, which also affects any effect already targeting it.
        dest.position = Camera.main.WorldToScreenPoint(position);

        bool checkPositionOffset = true;
        transform.position = position;

        image.sprite = sprite;
        Vector3 start = UImgr.Instance.goldDropDest.position;
        // func is handed to the animation as its callback.
        animation.Initialize(start, dest, Vector3.zero, Vector3.one, _playSoundMode, null, checkPositionOffset, func, -1);
        animation.StartAnimation();
    }
}
