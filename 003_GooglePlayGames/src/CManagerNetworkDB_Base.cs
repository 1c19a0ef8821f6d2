using UnityEngine;

/// <summary>
/// Base of the network database managers: one per scene, reached through instance.
/// </summary>
public class CManagerNetworkDB_Base<T> : CSingletonBase<T> where T : CObjectBase
{
}
