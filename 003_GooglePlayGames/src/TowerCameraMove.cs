/*
 * Empty MonoBehaviour whose Start and Update do nothing.
 */
using UnityEngine;

public class TowerCameraMove : MonoBehaviour
{
	void Start ()
	{
	
	}

	void Update ()
	{
	}
}
