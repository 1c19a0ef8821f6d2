/*
 * Spawner contract exposing a difficulty value and a call that plays the spawn.
 */
using UnityEngine;

public interface ISpawner
{
	int ILevelSpawner_GetDifficulty();
	void ILevelSpawner_PlaySpawn();
}
