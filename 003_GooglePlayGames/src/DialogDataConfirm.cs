using System;

/// <summary>
/// A yes/no question for DialogManager: the callback gets true when the player confirms and false
/// when the player declines.
/// </summary>
public class DialogDataConfirm
{
    public string title;
    public string message;
    public Action<bool> callback;

    public DialogDataConfirm(string _title, string _message, Action<bool> _callback)
    {
        title = _title;
        message = _message;
        callback = _callback;
    }
}
