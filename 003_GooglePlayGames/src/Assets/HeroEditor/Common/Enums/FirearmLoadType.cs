/*
 * Three firearm load types, numbered 0 to 2 in declaration order, so Bolt is the default value.
 */
namespace Assets.HeroEditor.Common.Enums
{
	public enum FirearmLoadType
	{
		Bolt, Drum, Lamp
	}
}
