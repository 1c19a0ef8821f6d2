/*
 * Turns its GameObject off time seconds after every enable, restarting on re-enable.
 */
using UnityEngine;

public class ObjectActiveTimer : MonoBehaviour
{
    public float time;

    void OnEnable()
    {
        CancelInvoke();
        Invoke("Disable", time);
    }

    void Disable()
    {
        gameObject.SetActive(false);
    }
}
