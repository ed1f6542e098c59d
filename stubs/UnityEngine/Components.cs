// Stand-in for the Unity engine's built-in components and assets: animation clips that advance
// with game time, audio that prints what it plays, renderers, materials, textures, particles,
// colliders and the projector. Nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationState
	{
		public string name;
		public float length;
		public bool loop;
		public float speed = 1f;
		public float normalizedTime;
		internal bool playing;
	}

	public class Animation : Component
	{
		private Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name]
		{
			get { return states[name]; }
		}

		/// <summary>
		/// The playing clips with their normalized time, for the player's show command.
		/// </summary>
		public string playing
		{
			get
			{
				List<string> names = new List<string>();
				foreach (AnimationState state in states.Values)
				{
					if (state.playing)
					{
						names.Add(state.name + " " + state.normalizedTime.ToString("0.00"));
					}
				}
				return string.Join(", ", names);
			}
		}

		public void AddClip(string name, float length, bool loop)
		{
			states[name] = new AnimationState { name = name, length = length, loop = loop };
		}

		/// <summary>
		/// Stops every other clip; the clip itself goes on from where it stands.
		/// </summary>
		public void Play(string name)
		{
			foreach (AnimationState state in states.Values)
			{
				if (state.name != name)
				{
					state.playing = false;
					state.normalizedTime = 0f;
				}
			}
			states[name].playing = true;
		}

		public void CrossFade(string name, float fadeLength)
		{
			Play(name);
		}

		public bool IsPlaying(string name)
		{
			return states[name].playing;
		}

		public void Stop()
		{
			foreach (AnimationState state in states.Values)
			{
				state.playing = false;
				state.normalizedTime = 0f;
			}
		}

		internal void Advance(float deltaTime)
		{
			foreach (AnimationState state in states.Values)
			{
				if (state.playing)
				{
					state.normalizedTime += deltaTime * state.speed / state.length;
					if (state.normalizedTime >= 1f)
					{
						if (state.loop)
						{
							state.normalizedTime -= (float)Math.Floor(state.normalizedTime);
						}
						else
						{
							state.playing = false;
							state.normalizedTime = 0f;
						}
					}
				}
			}
		}

		internal override void OnCloned()
		{
			Dictionary<string, AnimationState> copies = new Dictionary<string, AnimationState>();
			foreach (AnimationState state in states.Values)
			{
				copies[state.name] = new AnimationState { name = state.name, length = state.length, loop = state.loop, speed = state.speed };
			}
			states = copies;
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public AudioClip clip;

		public float pitch = 1f;

		private bool isOn;

		private float startTime;

		private float offset;

		public bool isPlaying
		{
			get { return isOn; }
		}

		/// <summary>
		/// Seconds into the clip: where it was set, plus the real time played since.
		/// </summary>
		public float time
		{
			get { return offset + (isOn ? Time.realtimeSinceStartup - startTime : 0f); }
			set
			{
				offset = value;
				startTime = Time.realtimeSinceStartup;
			}
		}

		public void Play()
		{
			isOn = true;
			startTime = Time.realtimeSinceStartup;
			if (clip != null)
			{
				Console.WriteLine("[sound] " + clip.name);
			}
		}

		public void Stop()
		{
			isOn = false;
			offset = 0f;
		}

		public void PlayOneShot(AudioClip oneShot)
		{
			if (oneShot != null)
			{
				Console.WriteLine("[sound] " + oneShot.name);
			}
		}

		public static void PlayClipAtPoint(AudioClip oneShot, Vector3 position)
		{
			Console.WriteLine("[sound] " + oneShot.name);
		}
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public class Renderer : Component
	{
		public bool enabled = true;

		public Material[] materials = new Material[0];

		public Material material
		{
			get { return materials[0]; }
			set { materials = new Material[] { value }; }
		}

		internal override void OnCloned()
		{
			materials = (Material[])materials.Clone();
		}
	}

	public class Material : Object
	{
		public Texture mainTexture;

		public Vector2 mainTextureOffset;

		public void SetTextureOffset(string propertyName, Vector2 offset)
		{
			mainTextureOffset = offset;
		}
	}

	public class Texture : Object
	{
		public float mipMapBias;
	}

	public class Texture2D : Texture
	{
		internal byte[] bytes;

		public byte[] EncodeToPNG()
		{
			return bytes;
		}
	}

	public class ParticleSystem : Component
	{
		public int plays;

		public void Play()
		{
			plays++;
		}
	}

	/// <summary>
	/// A box of the given size around the object's position.
	/// </summary>
	public class Collider : Component
	{
		public Vector3 size = new Vector3(1f, 1f, 1f);

		public Vector3 ClosestPointOnBounds(Vector3 point)
		{
			Vector3 center = transform.position;
			return new Vector3(Clamp(point.x, center.x, size.x), Clamp(point.y, center.y, size.y), Clamp(point.z, center.z, size.z));
		}

		private static float Clamp(float value, float center, float size)
		{
			return Math.Max(center - size / 2f, Math.Min(center + size / 2f, value));
		}
	}

	public class Projector : Component
	{
	}
}
