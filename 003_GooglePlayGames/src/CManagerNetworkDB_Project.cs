/*
 * Declares an empty subclass of CManagerNetworkDB_Base that passes itself as the type argument.
 */
using UnityEngine;

public class CManagerNetworkDB_Project : CManagerNetworkDB_Base<CManagerNetworkDB_Project>
{
}
