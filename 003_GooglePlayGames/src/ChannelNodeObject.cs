using BackEnd.Chat;

/// <summary>
/// One chat channel of the server's channel list: where it runs and what the list shows (alias,
/// and participants as "joined/max").
/// </summary>
public class ChannelNodeObject
{
    public ChannelType type;
    public string uuid;
    public string host;
    public ushort port;
    public string alias;
    public string participants;
}
