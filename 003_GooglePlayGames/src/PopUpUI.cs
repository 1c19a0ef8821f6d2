/*
 * Set fills the popup's message text, and clicking the assigned button deactivates the popup's
 * GameObject.
 */
using UnityEngine;
using UnityEngine.UI;
public class PopUpUI : MonoBehaviour
{
    public Text str;
    public Button btn;

    void Awake()
    {
        btn.onClick.AddListener(() => { OnClicked(); });
    }

    void OnClicked()
    {
        gameObject.SetActive(false);
    }

    public void Set(string s)
    {
        str.text = s;
    }

}
