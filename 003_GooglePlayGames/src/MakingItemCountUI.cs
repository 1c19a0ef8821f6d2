/*
 * Count dialog for crafting. The entered number is checked and crafted through the ItemMakingUI
 * passed to Init, and the dialog closes only after a craft goes through.
 */
using UnityEngine;
using UnityEngine.UI;

public class MakingItemCountUI : MonoBehaviour
{
    public Button btn;
    public Text countStr;

    ItemMakingUI making;

    private void Awake()
    {
        btn.onClick.AddListener(() => { OnClicked(); });
    }

    public void Init(ItemMakingUI _making)
    {
        making = _making;
    }

    void OnClicked()
    {
        if (string.IsNullOrEmpty(countStr.text))
        {
            return;
        }

        int count = int.Parse(countStr.text);

        // Zero or negative counts do nothing.
        if (count <= 0)
        {
            return;
        }

        if(!making.Check(count))
        {
            return;
        }

        making.Use(count);
        gameObject.SetActive(false);
    }

}
