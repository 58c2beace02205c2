// Stand-in for the Unity engine's assets and built-in components: AudioClip, Texture, Texture2D, TextAsset,
// GUISkin, Animator, Animation, AnimationState, AudioSource, Collider and BoxCollider. They hold state only:
// nothing is drawn, animated or heard.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		readonly float m_fLength;

		/// <summary>A clip from a WAV file's bytes; its length comes from the header (a blank placeholder lasts 0 s).</summary>
		internal AudioClip(byte[] wav)
		{
			if (wav.Length >= 44 && Encoding.ASCII.GetString(wav, 0, 4) == "RIFF")
			{
				int byteRate = BitConverter.ToInt32(wav, 28);
				int dataSize = BitConverter.ToInt32(wav, 40);
				m_fLength = byteRate > 0 ? (float)dataSize / byteRate : 0f;
			}
		}

		public float length { get { return m_fLength; } }
	}

	public class Texture : Object
	{
		public int width { get; protected set; }

		public int height { get; protected set; }
	}

	public sealed class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class TextAsset : Object
	{
		readonly byte[] m_Bytes;

		public TextAsset(byte[] bytes)
		{
			m_Bytes = bytes;
		}

		public string text { get { return Encoding.UTF8.GetString(m_Bytes); } }

		public byte[] bytes { get { return m_Bytes; } }
	}

	public sealed class GUISkin : Object
	{
	}

	public class Animator : Behaviour
	{
		Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();

		/// <summary>The state that Play last asked for.</summary>
		public string currentState;

		public void SetBool(string name, bool value)
		{
			m_Bools[name] = value;
		}

		public bool GetBool(string name)
		{
			return m_Bools.TryGetValue(name, out bool value) && value;
		}

		public void Play(string stateName)
		{
			currentState = stateName;
		}
	}

	public sealed class AnimationState
	{
		public float speed = 1f;
		public float time;
		public float length = 1f;
	}

	public sealed class Animation : Behaviour
	{
		Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();

		/// <summary>The clip that Play last started.</summary>
		public string playing;

		public AnimationState this[string name]
		{
			get
			{
				if (!m_States.TryGetValue(name, out AnimationState state))
					m_States[name] = state = new AnimationState();
				return state;
			}
		}

		public bool Play()
		{
			playing = "default";
			return true;
		}

		public bool Play(string animation)
		{
			playing = animation;
			return true;
		}

		public bool isPlaying { get { return playing != null; } }
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float pitch = 1f;
		public float volume = 1f;
		public bool isPlaying;

		public void Play()
		{
			isPlaying = clip != null;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
	}
}
