/*
 * Two magazine types, where Removable is 0 and therefore the default value.
 */
namespace Assets.MilitaryHeroes.Scripts.Enums
{
    public enum MagazineType
    {
        Removable,
        Integral
    }
}
