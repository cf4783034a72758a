// Stands in for the Unity engine: the rendering, animation and audio components and assets. Nothing is drawn or heard;
// each keeps what the game sets so that the game (and the host) can read it back.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class RenderTexture : Texture
	{
	}

	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> s_shaders = new Dictionary<string, Shader>();

		// shaders are art: any name gives one shader object of that name
		public static Shader Find(string name)
		{
			Shader shader;
			if (!s_shaders.TryGetValue(name, out shader))
			{
				shader = new Shader();
				shader._name = name;
				s_shaders[name] = shader;
			}
			return shader;
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, Vector2> _offsets = new Dictionary<string, Vector2>();

		public Material()
		{
		}

		internal Material(Material source)
		{
			_name = source._name;
			shader = source.shader;
			color = source.color;
			renderQueue = source.renderQueue;
			mainTexture = source.mainTexture;
			foreach (KeyValuePair<string, Vector2> pair in source._offsets)
			{
				_offsets[pair.Key] = pair.Value;
			}
		}

		public Shader shader { get; set; }
		public Color color { get; set; } = Color.white;
		public int renderQueue { get; set; } = 2000;
		public Texture mainTexture { get; set; }

		public void SetTextureOffset(string name, Vector2 value)
		{
			_offsets[name] = value;
		}
	}

	public class Renderer : Component
	{
		Material[] _materials = { new Material() };
		bool[] _instanced = { false };

		public bool enabled { get; set; } = true;
		public string sortingLayerName { get; set; } = "Default";
		public int sortingOrder { get; set; }

		public Material[] sharedMaterials
		{
			get { return (Material[])_materials.Clone(); }
		}

		// this renderer's own copies of its materials (made on first use, as Unity does)
		public Material[] materials
		{
			get
			{
				for (int i = 0; i < _materials.Length; i++)
				{
					Instance(i);
				}
				return (Material[])_materials.Clone();
			}
		}

		public Material material
		{
			get { return Instance(0); }
		}

		Material Instance(int i)
		{
			if (!_instanced[i])
			{
				Material copy = new Material(_materials[i]);
				copy._name = _materials[i]._name + " (Instance)";
				_materials[i] = copy;
				_instanced[i] = true;
			}
			return _materials[i];
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
	}

	// the Unity 4 legacy particle renderer
	public class ParticleRenderer : Renderer
	{
	}

	// the renderer that every ParticleSystem object has
	public class ParticleSystemRenderer : Renderer
	{
	}

	public class ParticleSystem : Component
	{
		bool _playing = true;
		bool _paused;

		public float startSize { get; set; } = 1f;
		public float startSpeed { get; set; } = 5f;

		public bool isPlaying
		{
			get { return _playing && !_paused; }
		}

		public void Play()
		{
			_playing = true;
			_paused = false;
		}

		public void Pause()
		{
			_paused = true;
		}

		public void Stop()
		{
			_playing = false;
			_paused = false;
		}
	}

	public class Animator : Behaviour
	{
		public float speed { get; set; } = 1f;

		// stand-in addition (for the host and tests): the state last named to Play
		public string playedState { get; private set; }

		public void Play(string stateName)
		{
			playedState = stateName;
		}
	}

	public class AudioSource : Behaviour
	{
		bool _playing;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }

		public bool isPlaying
		{
			get { return _playing; }
		}

		public void Play()
		{
			_playing = clip != null;
		}

		public void PlayOneShot(AudioClip clip)
		{
		}

		public void Stop()
		{
			_playing = false;
		}
	}

	public class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5f;
		public RenderTexture targetTexture { get; set; }

		// the first enabled camera on an active object tagged "MainCamera"
		public static Camera main
		{
			get
			{
				foreach (Object o in EngineLoop.FindObjects(typeof(Camera)))
				{
					Camera c = (Camera)o;
					if (c.enabled && c.gameObject.tag == "MainCamera")
					{
						return c;
					}
				}
				return null;
			}
		}

		// a plain orthographic mapping: the screen's height spans 2 * orthographicSize world units around the camera
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float unit = orthographicSize * 2f / Screen.height;
			Vector3 local = new Vector3((position.x - Screen.width * 0.5f) * unit, (position.y - Screen.height * 0.5f) * unit, position.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			float unit = orthographicSize * 2f / Screen.height;
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3(local.x / unit + Screen.width * 0.5f, local.y / unit + Screen.height * 0.5f, local.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 origin = ScreenToWorldPoint(new Vector3(position.x, position.y, 0f));
			return new Ray(origin, transform.forward);
		}
	}
}
