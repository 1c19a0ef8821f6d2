/*
 * Plain data holder with two public ints, select and stage.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageGetInfo
{
    public int select;
    public int stage;
}
