using System;
using UnityEngine;

/// <summary>
/// The popups opened over the participant list; CloseAll shuts every one, as when this client
/// leaves its channel.
/// </summary>
public class ParticipantsModal : MonoBehaviour
{
    public GameObject[] modals;
    static ParticipantsModal participantsModal;

    public static ParticipantsModal Instance()
    {
        if (!participantsModal)
        {
            participantsModal = FindObjectOfType(typeof(ParticipantsModal)) as ParticipantsModal;
            if (!participantsModal)
            {
                Debug.LogError("There needs to be one active ParticipantsModal script on a GameObject in your scene.");
            }
        }
        return participantsModal;
    }

    public void CloseAll()
    {
        Array.ForEach(modals, m => m.SetActive(false));
    }
}
