/*
 * A single material button showing the material's icon and an "x" count. A click opens either the
 * stage list where the material drops or the box-opening dialog, depending on the material's
 * isGetCha flag.
 */
using UnityEngine;
using UnityEngine.UI;
public partial class MaterialUI : MonoBehaviour
{
    public Image image;
    public Text countStr;
    MaterialScript script;

    Button btn;

    System.Numerics.BigInteger count = new System.Numerics.BigInteger(0);

    void Awake()
    {
        btn = GetComponent<Button>();
        btn.onClick.AddListener(() => { OnClicked(); });
    }

    public void Set(System.Numerics.BigInteger _count)
    {
        count = _count;
        // BigInteger formats as a plain integer, so a count of 1500 shows as "x1500".
        countStr.text = string.Format("x{0}", count);
    }
    public void Init(MaterialScript _script)
    {
        script = _script;
        image.sprite = Singleton<ScriptMgr>.Instance.GetSprite(script.image, SpritesType.SPRITES);
    }
    void OnClicked()
    {

        // Materials with isGetCha false are sourced from stages. The others come from boxes.
        if (!script.isGetCha)
        {
            SingletonMonoBehaviour<UImgr>.Instance.ShowMatGetStage(script);
        }
        else
        {
            SingletonMonoBehaviour<UImgr>.Instance.ShowMaterialBoxOpen(script);
        }

    }
}
