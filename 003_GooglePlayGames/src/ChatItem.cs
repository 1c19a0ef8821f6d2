using BackEnd.Chat;

/// <summary>
/// One received chat line: who sent it, the nickname, the (filtered) text, and whether it came
/// from another player rather than this client.
/// </summary>
public class ChatItem
{
    public SessionInfo session;
    public string nickname;
    public string contents;
    public bool isRemote;

    public ChatItem(SessionInfo _session, string _nickname, string _contents, bool _isRemote)
    {
        session = _session;
        nickname = _nickname;
        contents = _contents;
        isRemote = _isRemote;
    }
}
