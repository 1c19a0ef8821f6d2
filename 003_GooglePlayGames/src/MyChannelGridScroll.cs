/*
 * Builds one cell from prefab under parent for each channel, writes the alias and the participant
 * count into the cell's Text components, and makes its button join that channel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MyChannelGridScroll : MonoBehaviour
{
    public GameObject prefab;
    public Transform parent;

    public void PopulatePublic(List<ChannelNodeObject> channelList)
    {
        Debug.Log("PopulatePublic");
        foreach(ChannelNodeObject channelNode in channelList)
        {
            GameObject cell = Object.Instantiate(prefab, this.transform);
            // Passing false keeps the prefab's local position and size relative to the new parent.
            cell.transform.SetParent(parent, false);

            // The prefab needs at least two Text components: the first found gets the alias and
            // the second the participant count.
            Text[] texts = cell.GetComponentsInChildren<Text>();
            texts[0].text = channelNode.alias;
            texts[1].text = channelNode.participants;

            Button btn = cell.GetComponentInChildren<Button>();
            btn.onClick.AddListener(() => {
                MyChannelListScript.Instance().JoinChannel(channelNode);
            });
        }
    }
}
