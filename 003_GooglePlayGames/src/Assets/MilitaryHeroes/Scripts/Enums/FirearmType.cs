/*
 * Firearm categories numbered from 0 in declaration order, with Unknown first so it is the default
 * value of the enum.
 */
namespace Assets.MilitaryHeroes.Scripts.Enums
{
    public enum FirearmType
    {
        Unknown,

        Revolver,
        AutomaticPistol,
        UZI,
        SMG,
        Rifle,
        AssaultRifle,
        SniperRifle,
        Shotgun,
        RocketLauncher,
    }
}
