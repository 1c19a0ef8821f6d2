/*
 * Empty marker component that the tutorial pager finds as pages.
 */
using UnityEngine;

public class HowToList : MonoBehaviour {
}
