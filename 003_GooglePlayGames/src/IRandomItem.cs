/*
 * Items report a percentage through a single integer getter.
 */
using UnityEngine;

public interface IRandomItem
{
	int IRandomItem_GetPercent();
}
