// Stand-in for the engine (not the engine): components that only hold what a renderer, a mixer or
// a particle system would show, so that a test or a run reads the values back.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object
	{
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = Color.white;
		public Vector2 mainTextureOffset, mainTextureScale = new Vector2(1, 1);
		readonly Dictionary<string, object> values = new Dictionary<string, object>();
		internal Material Copy() { Material m = (Material)MemberwiseClone(); return m; }
		public void SetColor(string property, Color value) { if (property == "_Color") color = value; else values[property] = value; }
		public void SetTextureOffset(string property, Vector2 offset) { mainTextureOffset = offset; }
		public void SetTextureScale(string property, Vector2 scale) { mainTextureScale = scale; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}
	public class MeshRenderer : Renderer { }

	public class Light : Behaviour
	{
		public float intensity = 1, range = 10;
		public Color color = Color.white;
	}

	public class Camera : Behaviour
	{
		/// <summary>A plain perspective view down +z from the camera, 60 degrees high.</summary>
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 d = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float half = d.z * Mathf.Sin(Mathf.PI / 6) / Mathf.Cos(Mathf.PI / 6);
			if (half == 0) half = 1e-5f;
			return new Vector3(Screen.width / 2f + d.x / half * Screen.height / 2f, Screen.height / 2f + d.y / half * Screen.height / 2f, d.z);
		}
	}

	public class AudioClip : Object
	{
		public float length = 1;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		float endsAt = -1;
		bool paused;
		public bool isPlaying { get { return endsAt >= 0 && !paused && (loop || Time.time < endsAt); } }
		public void Play() { paused = false; endsAt = clip == null ? -1 : Time.time + clip.length; }
		public void Stop() { endsAt = -1; paused = false; }
		public void Pause() { paused = true; }
		/// <summary>No sound: a clip played once is only counted.</summary>
		public int oneShots;
		public void PlayOneShot(AudioClip clip) { oneShots++; }
	}

	public class Animation : Behaviour
	{
		/// <summary>No renderer: nothing to play or to hold.</summary>
		public bool Play() { return true; }
		public void Stop() { }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
		public void Emit(int count) { }
	}

	public class GUIElement : Behaviour
	{
		static GUIElement hover, pressed;
		/// <summary>The element's box on the screen in pixels.</summary>
		internal virtual Rect Box()
		{
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width, p.y * Screen.height, 0, 0);
		}
		public bool HitTest(Vector3 screenPosition) { return Box().Contains(screenPosition); }

		/// <summary>Sends OnMouseEnter / Over / Exit / Down / Up to the element under the mouse, the nearest in z first.</summary>
		internal static void MouseEvents()
		{
			GUIElement under = Engine.Live().SelectMany(g => g.components).OfType<GUIElement>()
				.Where(e => e.enabled && e.HitTest(Input.mousePosition)).OrderByDescending(e => e.transform.position.z).FirstOrDefault();
			if (hover != under)
			{
				if (hover) hover.SendMessage("OnMouseExit", SendMessageOptions.DontRequireReceiver);
				hover = under;
				if (under) under.SendMessage("OnMouseEnter", SendMessageOptions.DontRequireReceiver);
			}
			if (under) under.SendMessage("OnMouseOver", SendMessageOptions.DontRequireReceiver);
			if (Input.GetMouseButtonDown(0) && under) { pressed = under; under.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver); }
			if (Input.GetMouseButtonUp(0) && pressed) { pressed.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver); pressed = null; }
		}
	}

	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
		internal override Rect Box()
		{
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}
	}

	public class GUIText : GUIElement
	{
		public string text = "";
		public Color color = Color.white;
		/// <summary>A line of text from its position, 16 pixels high and 8 wide a letter.</summary>
		internal override Rect Box()
		{
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width, p.y * Screen.height - 8, (text ?? "").Length * 8, 16);
		}
	}
}
