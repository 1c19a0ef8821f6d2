/*
 * Hooks the Button on its own GameObject to OnClicked; the reward type is held in a public field.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopGetItemUI : MonoBehaviour
{
    public RewardType reward;
    private Button btn;
    void Awake()
    {
        btn = GetComponent<Button>();
        btn.onClick.AddListener( () =>
        {
            OnClicked();
        } );
    }
    void OnClicked()
    {
        
    }
}
