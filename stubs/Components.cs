// Stand-in for the Unity engine's assets and plain components: placeholder textures, materials and sound
// clips, audio sources that play for a clip's length, cameras, renderers, text meshes, the UI's RawImage and
// the legacy particle emitter.
namespace UnityEngine
{
	public class Texture : Object
	{
		public Texture(string name) { this.name = name; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(string name) : base(name) { }
	}

	public class Material : Object
	{
		public Material(string name) { this.name = name; }
	}

	public class AudioClip : Object
	{
		public readonly float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		float _endTime = -1f, _clipEndTime = -1f;

		// The clip given by Play repeats while loop is set; one-shots play once.
		public bool isPlaying { get { return Time.time < _endTime || (_clipEndTime >= 0f && (loop || Time.time < _clipEndTime)); } }

		public void Play()
		{
			if (!clip) return;
			_clipEndTime = Time.time + clip.length;
			Host.Print("[sound] " + clip.name);
		}

		public void PlayOneShot(AudioClip clip)
		{
			if (!clip) return;
			_endTime = Time.time + clip.length;
			Host.Print("[sound] " + clip.name);
		}

		public void Stop() { _endTime = _clipEndTime = -1f; }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
	}

	public class Renderer : Component
	{
		public Material material;
	}

	public class TextMesh : Component
	{
		public string text;
	}

	// One burst of maxEmission particles when emit is switched on; they expire after a second.
	public class ParticleEmitter : Component
	{
		public float maxEmission;
		bool _emit;
		float _burst = -1f;

		public bool emit
		{
			get { return _emit; }
			set { if (value && !_emit) _burst = Time.time; _emit = value; }
		}

		public int particleCount { get { return _burst >= 0f && Time.time < _burst + 1f ? (int)maxEmission : 0; } }
	}
}

namespace UnityEngine.UI
{
	public class RawImage : Behaviour
	{
		public Texture texture;
	}
}
