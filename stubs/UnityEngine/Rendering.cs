// Stand-in for the Unity engine: renderers, sprites, sound, particles and the camera. Nothing is
// drawn; what a player would hear or see burst is printed on standard output.
using System.Linq;

namespace UnityEngine
{
	public class Material
	{
		public Color color { get; set; } = new Color(1, 1, 1);
	}

	public class Renderer : Component
	{
		Material shared;

		public bool enabled { get; set; } = true;

		public Material material
		{
			get { return shared ?? (shared = new Material()); }
			set { shared = value; }
		}
	}

	// Missing art is a blank placeholder: a sprite is only a name and a size in world units.
	public class Sprite : Object
	{
		public Sprite(string name, Vector2 size)
		{
			this.name = name;
			bounds = new Bounds(new Vector3(0, 0, 0), size);
		}

		public Bounds bounds { get; private set; }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = new Color(1, 1, 1);

		// The sprite's size times the object's scale, centred on the object.
		public Bounds bounds
		{
			get
			{
				Vector3 size = sprite == null ? new Vector3(0, 0, 0) : sprite.bounds.size;
				Vector3 scale = transform.localScale;
				return new Bounds(transform.position, new Vector3(size.x * scale.x, size.y * scale.y, size.z * scale.z));
			}
		}
	}

	public class ParticleSystem : Component
	{
		public void Play()
		{
			Debug.Log("burst: " + name);
		}
	}

	public class AudioSource : Behaviour
	{
		public void Play()
		{
			Debug.Log("sound: " + name);
		}
	}

	// An orthographic camera.
	public class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5;

		public float aspect
		{
			get { return (float)Screen.width / Screen.height; }
		}

		public static Camera main
		{
			get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(); }
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 eye = transform.position;
			return new Vector3(eye.x + (position.x / Screen.width * 2 - 1) * orthographicSize * aspect,
				eye.y + (position.y / Screen.height * 2 - 1) * orthographicSize, eye.z + position.z);
		}
	}

	public class GUIStyle
	{
		public int fontSize { get; set; }
	}
}

namespace UnityEngine.UI
{
	// The scripts import UnityEngine.UI and use none of it; this placeholder keeps the namespace.
	public class Text : Behaviour
	{
	}
}
