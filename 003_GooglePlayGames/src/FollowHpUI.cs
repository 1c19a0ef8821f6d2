/*
 * Draws an HP bar in three layers: the main fill jumps straight to the new ratio, a white overlay
 * shows for 0.1 seconds, and a trailing fill drains toward the ratio at speed per second. SetRate
 * and Set both set dest and start the drain, and Update then lowers curr each frame until it
 * reaches dest.
 */
using UnityEngine;
using UnityEngine.UI;

public class FollowHpUI : MonoBehaviour
{
	public  Image image;
    public  Image white;
    public  Image follow;
    public  Text  hpStr;
	private float dest;
	private float curr;
    public float speed;
    private bool isFollow = false;

    void Awake()
    {
        curr = 1f;
        image.fillAmount = 1f;
        white.fillAmount = 1f;
        follow.fillAmount = 1f;
    }

	public void SetRate(float rate, int currHp)
    {
        isFollow = true;
        hpStr.text = currHp.ToString();
        image.fillAmount = rate;
        dest = rate;
        white.enabled = true;
        Invoke("DeactiveWhite", 0.1f);
    }

    public void Set(float currHp, float maxHp)
    {
        isFollow = true;
        hpStr.text = currHp.ToString("N0");
        image.fillAmount = currHp / maxHp;
        dest = currHp / maxHp;
        white.enabled = true;
        Invoke("DeactiveWhite", 0.1f);
    }
	
	void Update ()
    {
        if (isFollow)
        {
            if (curr != dest)
            {
                // The drain only moves down. When dest is above curr, as after a heal, the first
                // step passes dest and curr snaps to it. Speed 0.5 at 0.02 s per frame lowers the
                // fill by 0.01 each frame.
                curr -= (speed * Time.deltaTime);
                if (curr <= dest)
                {
                    curr = dest;
                    isFollow = false;
                }
                follow.fillAmount = curr;
            }
        }
	}

    void DeactiveWhite()
    {
        white.enabled = false;
        white.fillAmount = image.fillAmount;
    }
}
