// Stand-in for the Unity engine (not Unity itself): rendering, animation, audio and physics
// components keep the values the game sets and otherwise do nothing; a device is not rebuilt.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public bool flipX;
	}

	public class Camera : Behaviour
	{
		static Camera mainCamera;

		public static Camera main
		{
			get
			{
				// The scene's camera (a saved scene holds one, tagged MainCamera), else a new one.
				if (mainCamera == null || !mainCamera.gameObject.activeInHierarchy)
					mainCamera = (Camera)Object.FindObjectOfType(typeof(Camera)) ?? new GameObject("Main Camera").AddComponent<Camera>();
				return mainCamera;
			}
		}

		/// <summary>
		/// Returns the world position unchanged; Unity projects it through the camera into pixel
		/// coordinates, with z as the distance from the camera.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		public string lastPlayed;
		public float speed = 1;

		public void SetFloat(string name, float value) { floats[name] = value; }
		public float GetFloat(string name) { float v; return floats.TryGetValue(name, out v) ? v : 0; }
		public void SetTrigger(string name) { lastPlayed = name; }
		public void SetBool(string name, bool value) { floats[name] = value ? 1 : 0; }
		public void Play(string stateName) { lastPlayed = stateName; }
		public void Play(string stateName, int layer, float normalizedTime) { lastPlayed = stateName; }
	}

	public class Animation : Behaviour
	{
		public bool isPlaying;
		public bool Play() { isPlaying = true; return true; }
		public bool Play(string name) { isPlaying = true; return true; }
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public bool mute, loop;
		public AudioClip clip;
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { }
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public enum ForceMode2D { Force, Impulse }

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		/// <summary>
		/// Adds the force straight to the velocity in either mode; Unity divides it by the body's
		/// mass, and in Force mode also applies it over the physics time step.
		/// </summary>
		public void AddForce(Vector2 force, ForceMode2D mode) { velocity += force; }
	}

	public struct ParticleSystemMinMaxGradient
	{
		public Color color;
		public static implicit operator ParticleSystemMinMaxGradient(Color c) { return new ParticleSystemMinMaxGradient { color = c }; }
	}

	public class ParticleSystem : Component
	{
		public struct MainModule
		{
			internal ParticleSystem owner;
			public ParticleSystemMinMaxGradient startColor { get { return owner.color; } set { owner.color = value; } }
		}

		internal ParticleSystemMinMaxGradient color;
		public MainModule main { get { return new MainModule { owner = this }; } }
		public void Play() { }
		public void Stop() { }
	}

	public class Canvas : Behaviour
	{
		public int sortingOrder;
	}

	public class CanvasGroup : Component
	{
		public float alpha = 1;
		public bool interactable = true, blocksRaycasts = true;
	}
}
