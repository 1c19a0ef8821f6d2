/*
 * Plays one non-looping animation on track 0 and destroys its game object once the elapsed time
 * passes that animation's end.
 */
using UnityEngine;
using Spine;
using Spine.Unity;

public class SpineObject : MonoBehaviour 
{
	float m_currTime;

	TrackEntry				m_entry;				//Spine.TrackEntry
	SkeletonAnimation		m_animation;			//Spine.Unity.SkeletonAnimation

	Transform m_myTransform;
	
	public void Awake()
	{
		m_myTransform 	= this.gameObject.transform;
		m_animation		= this.gameObject.GetComponent<SkeletonAnimation>();
	}

	/// <summary>
	/// Must run before the first Update, which reads m_entry; a null parent leaves the object's
	/// placement unchanged.
	/// </summary>
	public void Init( string animationName, Transform parent )
	{
		if( parent != null )
		{
			m_myTransform.parent = parent;
	
			m_myTransform.localPosition = Vector3.zero;
			m_myTransform.localScale = Vector3.one;
		}

		m_currTime = 0.0f;
		m_entry = m_animation.state.SetAnimation( 0, animationName, false );
	}
	
	public void Update()
	{
		m_currTime = m_currTime + Time.deltaTime;
	
		if( m_currTime <= m_entry.AnimationEnd )
			return;
		
		Destroy( this.gameObject );
	}
}
