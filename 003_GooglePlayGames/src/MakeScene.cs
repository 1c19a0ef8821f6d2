/*
 * Spawns a copy of the first prefab in m_list and plays a one-shot success or fail animation on
 * it.
 */
using UnityEngine;

public class MakeScene : MonoBehaviour {

	public GameObject[] m_list = new GameObject[1];
	
	public void Success()
	{
		SpineObject spineObj = GetAnimation();
		
		spineObj.Init( "success", null );
	}
	
	public void Fail()
	{
		SpineObject spineObj = GetAnimation();
		
		spineObj.Init( "fail", null );
	}
	
	public SpineObject GetAnimation()
	{
		GameObject obj = Instantiate( m_list[0] );
	
		// The prefab must carry a SkeletonAnimation, because SpineObject.Awake looks it up.
		return obj.AddComponent<SpineObject>();
	}
}
