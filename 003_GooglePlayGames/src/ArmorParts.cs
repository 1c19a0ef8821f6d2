/// <summary>
/// The pieces of a body armour sprite sheet, named as its sprites are: the torso and the upper and
/// lower parts of each arm and leg.
/// </summary>
public enum ArmorParts
{
	Torso = 0,
	ArmU_L,
	ArmU_R,
	ArmD_L,
	ArmD_R,
	LegU_L,
	LegU_R,
	LegD_L,
	LegD_R,
}
