/*
 * Parents other transforms under this object's own transform, which Awake caches, and exposes grid
 * size fields in the inspector.
 */
using UnityEngine;

[ExecuteInEditMode]
public class FFGrid : MonoBehaviour {
	
	public bool m_refresh;
	
	public float m_width;
	public float m_height;
	public int   m_numRow;
	
	private Transform  m_myTrnsform;		//자기 자신의 transform

	public void Awake()
	{
		m_myTrnsform = this.gameObject.transform;
	}
	
	public void Update()
	{
	}
	
	/// <summary>
	/// Relies on Awake having already cached the transform.
	/// </summary>
	public void AddChild( Transform child )
	{
		child.parent = m_myTrnsform;
	}
}
