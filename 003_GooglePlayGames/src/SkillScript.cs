/*
 * Describes a skill record with damage, cooldown, UI image, buff and projectile links, animation
 * trigger, effect, progress type, duration and area; a set record pairs an index with a name.
 */
using UnityEngine;

public class SkillScript
{
	[EditorGUI(enable = false)]
	public int index;
	public string name;

	public int att;

	public float coolTime;

	[EditorGUI(name = "UI이미지")]
	public string image;

	public int buff;
	public int projectile;

	[EditorGUI(name = "애니메이션트리거")]
	public string trigger;

	public int effect;

	public SkillProgressType type;
	public float value;

	public bool isOnce;

	public float duration;

	public Vector3 center;
	public float radius;

	public bool directProj;

	/// <summary>
	/// Strings start empty, and buff, projectile and effect start at -1, so an unset link stays
	/// apart from index 0.
	/// </summary>
	public SkillScript()
	{
		name = string.Empty;
		image = string.Empty;
		trigger = string.Empty;
		buff = -1;
		projectile = -1;
		effect = -1;
	}
}

public class SkillSetScript
{
	public int index;
	public string name;
}
