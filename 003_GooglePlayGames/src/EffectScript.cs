/*
 * Describes one effect record: its prefab, life, offset, attach and rotation flags, tint,
 * script-position flag and infinite flag.
 */
using UnityEngine;

public class EffectScript
{
	[EditorGUI(enable = false)]
	public int index;
	public string name;

	[EditorGUI(name = "프리팹")]
	public string prefab;
	public float life;

	public Vector3 position;

	public bool isAttach;
	public bool isOwnerRot;

	public Color color;

	public bool isScriptPosition;

	public bool isInfinite;

	/// <summary>
	/// Strings start empty rather than null, and the tint starts white.
	/// </summary>
	public EffectScript()
	{
		name = string.Empty;
		prefab = string.Empty;
		color = Color.white;
	}
}
