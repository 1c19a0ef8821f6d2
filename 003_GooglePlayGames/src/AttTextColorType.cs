/// <summary>
/// The colour of the damage text a buff's damage over time shows (BuffScript.attTextColor).
/// </summary>
public enum AttTextColorType
{
	WHITE = 0,
	RED,
	GREEN,
	PURPLE,
}
