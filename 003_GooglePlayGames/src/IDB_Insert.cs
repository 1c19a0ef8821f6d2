/*
 * Lets a type supply its insert fields as an array of StringPair values.
 */
using UnityEngine;

public interface IDB_Insert
{
	StringPair[] IDB_Insert_GetField();
}
