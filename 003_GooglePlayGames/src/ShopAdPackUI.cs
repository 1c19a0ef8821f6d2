/*
 * Shows whether banner removal is bought. The stored "DISABLE_BANNER" value must equal "BUY" for
 * the marker to show and the button to be disabled. Buyed changes only the display and does not
 * write that flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopAdPackUI : MonoBehaviour
{
    public Button btn;
    public GameObject buyedbtn;
    void Awake()
    {
        
        string str = PlayerPrefs.GetString( "DISABLE_BANNER" );

        bool isCheck = string.Equals( "BUY", str );
        buyedbtn.SetActive( isCheck );
        btn.enabled = !isCheck;
    }

    public void Buyed()
    {
        buyedbtn.SetActive( true );
        btn.enabled = false;
    }
}
