/// <summary>
/// The colour a buff's damage numbers are shown in (BuffScript.attTextColor).
/// </summary>
public enum AttTextColorType
{
	WHITE = 0,
	RED,
	YELLOW,
	GREEN,
	PURPLE,
}
