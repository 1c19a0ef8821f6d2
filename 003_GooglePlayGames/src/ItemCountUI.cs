using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 아이템 강화 방식을 결정하기 위해 필요한 조각 개수를 표기 
/// </summary>
public class ItemCountUI : MonoBehaviour
{
    public Image image;    // 조각 이미지
    public Text countStr;  // "x숫자 형식 텍스트"

    /// <summary>
    /// 이미지와 개수 설정 (int형)
    /// </summary>
    /// <param name="_image">조각 이미지 스프라이트</param>
    /// <param name="count">조각 수량 (int형)</param>
    public void Init(Sprite _image, int count) {
        image.sprite = _image;
        countStr.text = string.Format("x{0}", count);
    }

    /// <summary>
    /// 이미지와 개수 설정 (BigInteger 지원)
    /// </summary>
    /// <param name="_image">조각 이미지 스프라이트</param>
    /// <param name="count">조각 수량 (System.Numerics.BigInteger)</param>
    public void Init(Sprite _image, System.Numerics.BigInteger count)
    {
        image.sprite = _image;
        countStr.text = string.Format("x{0}", count);
    }

    /// <summary>
    /// 표시 수량만 갱신 (int형)
    /// </summary>
    /// <param name="count">변경할 수량</param>
    public void SetCount(int count) {
        countStr.text = string.Format("x{0}", count);
    }

    /// <summary>
    /// 표시 수량만 갱신 (BigInteger 지원)
    /// </summary>
    /// <param name="count">변경할 수량</param>
    public void SetCount(System.Numerics.BigInteger count)
    {
        countStr.text = string.Format("x{0}", count);
    }
}
