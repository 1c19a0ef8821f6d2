/*
 * Adds a listener to the Button on the same object during Awake so that each click runs OnClicked.
 */
using UnityEngine;
using UnityEngine.UI;
public class ChatClickInfoUI : MonoBehaviour
{
    private Button btn;

    private void Awake()
    {
        btn = GetComponent<Button>();
        btn.onClick.AddListener(() => { OnClicked(); });
    }

    void OnClicked()
    {

    }
}
