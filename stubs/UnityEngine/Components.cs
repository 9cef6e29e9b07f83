// Stand-in for the engine's cameras, sound, animation, text, rendering and GUI (UnityEngine): values are kept,
// nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		/// <summary>
		/// The first enabled camera of a running object tagged "MainCamera".
		/// </summary>
		public static Camera mainCamera
		{
			get { return Host.Running<Camera>().Find(c => c.tag == "MainCamera" && c.enabled); }
		}

		/// <summary>
		/// From the camera's position through the screen point, by the vertical field of view and the screen's aspect.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			float spread = Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			Vector3 direction = new Vector3((2 * position.x / Screen.width - 1) * spread * Screen.width / Screen.height,
				(2 * position.y / Screen.height - 1) * spread, 1);
			return new Ray(transform.position, transform.rotation * direction);
		}
	}

	public class AudioClip : Object
	{
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public float time;
		bool playing, oneShot;

		public bool isPlaying { get { return playing; } }
		public void Play() { time = 0; playing = true; }
		public void Stop() { time = 0; playing = false; }

		/// <summary>
		/// Plays on a new "One shot audio" object that goes when the clip ends.
		/// </summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			GameObject go = new GameObject("One shot audio");
			go.transform.position = position;
			AudioSource source = go.AddComponent<AudioSource>();
			source.clip = clip;
			source.oneShot = true;
			source.Play();
		}

		/// <summary>
		/// Playing clocks run with frame time, wrapping at the clip's length when looping, stopping there otherwise.
		/// </summary>
		internal static void Advance(float seconds)
		{
			foreach (AudioSource s in Host.Running<AudioSource>()) {
				if (s.playing) {
					s.time += seconds;
					float length = s.clip == null ? 0 : s.clip.length;
					if (s.time >= length && s.loop && length > 0)
						s.time %= length;
					else if (s.time >= length)
						s.Stop();
				}
				if (s.oneShot && !s.playing)
					Object.Destroy(s.gameObject);
			}
		}
	}

	/// <summary>
	/// The clips are art that is not here: a played clip lasts half a second of game time. A Play of the clip already
	/// playing leaves it running.
	/// </summary>
	public class Animation : Behaviour
	{
		const float clipLength = 0.5f;
		string playing;
		float end;

		public void Play(string clip)
		{
			if (IsPlaying(clip))
				return;
			playing = clip;
			end = Time.time + clipLength;
		}

		public bool IsPlaying(string clip) { return playing == clip && Time.time < end; }
	}

	public class GUIText : Behaviour
	{
		public string text = string.Empty;

		/// <summary>
		/// Inside a plain rectangle round the text's place on screen (its position is in screen fractions): 10 pixels a
		/// character either side and 20 above and below.
		/// </summary>
		public bool HitTest(Vector3 screenPosition)
		{
			Vector3 place = transform.position;
			return Mathf.Abs(screenPosition.x - place.x * Screen.width) <= 10 * Mathf.Max(text.Length, 1)
				&& Mathf.Abs(screenPosition.y - place.y * Screen.height) <= 20;
		}
	}

	public class GUITexture : Behaviour
	{
	}

	public class TextMesh : Component
	{
		public string text = string.Empty;
	}

	public class Material : Object
	{
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
	}

	public static class RenderSettings
	{
		public static Color ambientLight;
	}

	public class GUISkin : Object
	{
	}

	public class TextAsset : Object
	{
		public string text;
		public TextAsset(string text) { this.text = text; }
	}

	public static class GUI
	{
		public static GUISkin skin;
		public static Matrix4x4 matrix;

		/// <summary>
		/// Nothing is typed here, so the field gives back its text.
		/// </summary>
		public static string TextField(Rect position, string text) { return text; }
	}
}
