/*
 * Popup that shows a gained item's sprite and a "+count" label, such as "+30". It fires a white
 * draw effect on Set and hides itself when clicked.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class GetItemUI : MonoBehaviour {

	public Image image;
	public Text countStr;
	private Button btn;

	private void Awake(){
		btn = GetComponent<Button> ();
		btn.onClick.AddListener (() => {
			OnClicked();
		});
	}

	public void Set(Sprite s, int count){
		image.sprite = s;
		countStr.text = string.Format ("+{0}", count);
		SingletonMonoBehaviour<EffectMgr>.Instance.LaunchGetCha (Color.white);
	}

	private void OnClicked(){
		gameObject.SetActive (false);
	}

}
