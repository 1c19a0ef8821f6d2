/*
 * Holds one background record: an index and the image it shows.
 */
using UnityEngine;

public class BgScript
{
	[EditorGUI(enable = false)]
	public int index;
	public string image;
}
