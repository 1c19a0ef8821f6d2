using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Confirm dialog. Pushed questions wait in line and are shown one at a time; the dialog's own
/// object is the panel, open while a question is shown.
/// </summary>
public class DialogManager : SingletonMonoBehaviour<DialogManager>
{
    public Text titleStr;
    public Text messageStr;
    public Button yesbtn, nobtn;

    Queue<DialogDataConfirm> queue = new Queue<DialogDataConfirm>();

    void Awake()
    {
        yesbtn.onClick.AddListener(() => { OnClicked(true); });
        nobtn.onClick.AddListener(() => { OnClicked(false); });
    }

    public void Push(DialogDataConfirm data)
    {
        queue.Enqueue(data);
        // Only the first question opens the dialog; later ones show when it is answered.
        if (queue.Count == 1)
        {
            Show();
        }
    }

    void Show()
    {
        DialogDataConfirm data = queue.Peek();
        titleStr.text = data.title;
        messageStr.text = data.message;
        gameObject.SetActive(true);
    }

    /// <summary>
    /// The answered question leaves the line before its callback runs, so a callback may push a
    /// new question.
    /// </summary>
    void OnClicked(bool yn)
    {
        SingletonMonoBehaviour<AudioMgr>.Instance.OnButtonClicked();
        DialogDataConfirm data = queue.Dequeue();
        if (queue.Count > 0)
        {
            Show();
        }
        else
        {
            gameObject.SetActive(false);
        }
        if (data.callback != null)
        {
            data.callback(yn);
        }
    }
}
