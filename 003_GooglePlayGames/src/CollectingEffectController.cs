using UnityEngine;

/// <summary>
/// Owner of a group of collecting animations; an animation may be given one when it is set up.
/// </summary>
public class CollectingEffectController : MonoBehaviour
{
}
