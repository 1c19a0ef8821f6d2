/*
 * Declares an empty subclass of CManagerNetworkDB_Base that passes itself as the type argument.
 */
using UnityEngine;

public class CManagerNetworkDB_Common : CManagerNetworkDB_Base<CManagerNetworkDB_Common>
{
}
