using System.Numerics;

/// <summary>
/// An amount as the screens show it: whole, with the culture's group separators (11224 shows as
/// "11,224"), the N0 format Util uses for shop amounts.
/// </summary>
public static class CalcValueExtensions
{
	public static string ToCalcValue(this int v)
	{
		return v.ToString("N0");
	}

	public static string ToCalcValue(this BigInteger v)
	{
		return v.ToString("N0");
	}
}
