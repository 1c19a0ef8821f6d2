/*
 * Entry button for infinity mode. It shows remaining entries over Define.MAX_INFINITY_ENTER, and
 * each click spends one entry before loading the infinity scene.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class InfinityEnterUI : MonoBehaviour {

	public Button btn;
	public Text countStr;

	private int count;

	private void Awake(){
		btn.onClick.AddListener (() => {
			OnClicked();
		});
	}

	private void OnEnable(){
		// The count is reread from GameOption each time the object is enabled, so the shown value
		// follows changes made while it was hidden.
		count = SingletonMonoBehaviour<GameOption>.Instance.infinityEnter;
		countStr.text = string.Format ("{0}/{1}", count, Define.MAX_INFINITY_ENTER);
	}

	private void OnClicked(){
		// With no entries left, a click does nothing, not even the button sound.
		if (count <= 0)
			return;
		
		count--;
		SingletonMonoBehaviour<GameOption>.Instance.AddInfinityEnter (-1);
		countStr.text = string.Format ("{0}/{1}", count, Define.MAX_INFINITY_ENTER);
        SingletonMonoBehaviour<AudioMgr>.Instance.OnButtonClicked();
		SingletonMonoBehaviour<GameOption>.Instance.mode = GameModeType.INFINITY;
		SingletonMonoBehaviour<Main>.Instance.LoadingScene ("infinity");
	}
}
