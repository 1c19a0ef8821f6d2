using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Flies this object (a collected coin or item icon) from a start point to a destination,
/// scaling it on the way, then calls back. The coin sound plays as the sound mode says.
/// </summary>
public class CollectingAnimation : MonoBehaviour
{
    public enum PLAY_SOUND_MODE
    {
        NONE,
        START,
        END,
    }

    public float duration = 0.5f;

    Vector3 startPosition;
    Transform destination;
    Vector3 startScale, endScale;
    PLAY_SOUND_MODE soundMode;
    bool checkPositionOffset;
    Action onComplete;

    /// <summary>
    /// checkPositionOffset keeps the object's offset from the start point (where it was placed
    /// before), shrinking to nothing at the destination. The controller and index (-1) place the
    /// animation in a group; the game runs each one on its own and passes none.
    /// </summary>
    public void Initialize(Vector3 _startPosition, Transform _destination, Vector3 _startScale, Vector3 _endScale, PLAY_SOUND_MODE _soundMode,
        CollectingEffectController _controller, bool _checkPositionOffset, Action _onComplete, int _index)
    {
        startPosition = _startPosition;
        destination = _destination;
        startScale = _startScale;
        endScale = _endScale;
        soundMode = _soundMode;
        checkPositionOffset = _checkPositionOffset;
        onComplete = _onComplete;
    }

    public void StartAnimation()
    {
        StopCoroutine("Move");
        StartCoroutine("Move");
    }

    IEnumerator Move()
    {
        Vector3 offset = checkPositionOffset ? transform.position - startPosition : Vector3.zero;
        if (soundMode == PLAY_SOUND_MODE.START)
        {
            SingletonMonoBehaviour<AudioMgr>.Instance.EffectPlay("coin");
        }
        for (float t = 0; t < duration; t += Time.deltaTime)
        {
            float rate = t / duration;
            transform.position = Vector3.Lerp(startPosition, destination.position, rate) + offset * (1 - rate);
            transform.localScale = Vector3.Lerp(startScale, endScale, rate);
            yield return null;
        }
        transform.position = destination.position;
        transform.localScale = endScale;
        if (soundMode == PLAY_SOUND_MODE.END)
        {
            SingletonMonoBehaviour<AudioMgr>.Instance.EffectPlay("coin");
        }
        if (onComplete != null)
        {
            onComplete();
        }
    }
}
