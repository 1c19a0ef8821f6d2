using System;

/// <summary>
/// Names the field whose value titles each element of a list in the inspector.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class CAttributeMultipleElementTitleAttribute : Attribute
{
	public readonly string strVariableName;

	public CAttributeMultipleElementTitleAttribute(string strVariableName)
	{
		this.strVariableName = strVariableName;
	}
}
