/*
 * Three hold types numbered 0 to 2, with RightHandOnly first as the zero default.
 */
namespace Assets.MilitaryHeroes.Scripts.Enums
{
    public enum HoldType
    {
        RightHandOnly,

        LeftHandOnMagazine,
        LeftHandOnForestock
    }
}
