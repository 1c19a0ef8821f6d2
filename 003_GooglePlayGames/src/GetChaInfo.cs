/*
 * Data for a single draw: the item part and its max and min rating, with the minimum defaulting to
 * RATING_1.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GetChaInfo {

	public ItemParts parts;
	public ItemRating maxRating, minRating;

	public GetChaInfo(){
		minRating = ItemRating.RATING_1;
	}

}
