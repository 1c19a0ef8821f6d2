using System.Collections.Generic;
using BackEnd;
using BackEnd.Chat;
using LitJson;
using UnityEngine;

/// <summary>
/// Channel list of the public chat. Init asks the server for the list and joins the first
/// channel; a channel cell (MyChannelGridScroll) joins the one it shows.
/// </summary>
public class MyChannelListScript : MonoBehaviour
{
    static MyChannelListScript channelList;

    List<ChannelNodeObject> list = new List<ChannelNodeObject>();

    public static MyChannelListScript Instance()
    {
        if (!channelList)
        {
            channelList = FindObjectOfType(typeof(MyChannelListScript)) as MyChannelListScript;
            if (!channelList)
            {
                Debug.LogError("There needs to be one active MyChannelListScript script on a GameObject in your scene.");
            }
        }
        return channelList;
    }

    /// <summary>
    /// Switches the SDK's word filter on (MyChatScript.Init), then asks for the list. The list reply
    /// is {"rows":[{"uuid","serverHostName","serverPort","alias","joinedUserCount","maxUserCount"},
    /// ...]}. Nothing is joined when the request fails or the list is empty.
    /// </summary>
    public void Init()
    {
        GetComponentInChildren<MyChatScript>().Init();
        list.Clear();
        BackendReturnObject bro = Backend.Chat.GetChannelList();
        if (!bro.IsSuccess())
        {
            Debug.Log(bro);
            return;
        }
        JsonData rows = bro.GetReturnValuetoJSON()["rows"];
        for (int i = 0; i < rows.Count; i++)
        {
            JsonData row = rows[i];
            ChannelNodeObject node = new ChannelNodeObject();
            node.type = ChannelType.Public;
            node.uuid = row["uuid"].ToString();
            node.host = row["serverHostName"].ToString();
            node.port = ushort.Parse(row["serverPort"].ToString());
            node.alias = row["alias"].ToString();
            node.participants = string.Format("{0}/{1}", row["joinedUserCount"], row["maxUserCount"]);
            list.Add(node);
        }
        GetComponentInChildren<MyChannelGridScroll>().PopulatePublic(list);
        if (list.Count > 0)
        {
            JoinChannel(list[0]);
        }
    }

    /// <summary>
    /// GameOption.isJoinChannel holds whether a channel is joined, so the channel is left when the
    /// game quits. A joined channel is left first: the client serves one channel at a time.
    /// </summary>
    public void JoinChannel(ChannelNodeObject node)
    {
        if (GameOption.Instance.isJoinChannel)
        {
            Backend.Chat.LeaveChannel(node.type);
        }
        ErrorInfo errorInfo;
        GameOption.Instance.isJoinChannel = Backend.Chat.JoinChannel(node.type, node.host, node.port, node.uuid, out errorInfo);
        if (!GameOption.Instance.isJoinChannel)
        {
            Debug.Log(errorInfo);
        }
    }
}
