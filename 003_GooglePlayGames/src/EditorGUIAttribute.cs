using System;

/// <summary>
/// How a data field is shown in the table editor: its label, and whether it can be edited.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class EditorGUIAttribute : Attribute
{
	public bool enable = true;
	public string name;
}
