/*
 * Moves the object each frame along move, scaled by speed. When time starts positive, a countdown
 * runs. When it ends, the object either deactivates (timerDisable wins) or, with repeatUpDown,
 * reverses direction and restarts the countdown. Disabling restores the starting local position
 * and the countdown.
 */
using UnityEngine;

public class MoveAnimationUI : MonoBehaviour
{
    public float speed;
    public Vector3 move;
    public float time;
    float revertTime;
    bool isTimer;
    Vector3 origin;
    public bool timerDisable, repeatUpDown;

	void Awake()
	{
        isTimer = time > 0.0f;
        revertTime = time;
        origin = transform.localPosition;
	}

	void Update()
    {
        transform.Translate(move * speed * Time.deltaTime);

        if(isTimer)
        {
            time -= Time.deltaTime;
            if(time <= 0.0f)
            {
                if(timerDisable)
                {
                    gameObject.SetActive(false);
                }
                else if(repeatUpDown)
                {
                    time = revertTime;
                    speed *= -1;
                }
            }
        }
    }

    void OnDisable()
    {
        time = revertTime;
        transform.localPosition = origin;
    }
}
