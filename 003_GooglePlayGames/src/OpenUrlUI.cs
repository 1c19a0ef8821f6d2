/*
 * Opens the url set in the inspector with Application.OpenURL whenever the attached Button is
 * clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class OpenUrlUI : MonoBehaviour
{
    public string url;

    Button btn;

    private void Awake()
    {
        btn = GetComponent<Button>();
        btn.onClick.AddListener(() => { OnClicked(); });
    }

    void OnClicked()
    {
        Application.OpenURL(url);
    }
}
