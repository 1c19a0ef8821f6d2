using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The world-space canvas a fighter carries over its head; its "hp" child is the hp bar.
/// </summary>
public class WorldCanvas : MonoBehaviour
{
	public Image hp;
}
