// Stand-in of the Unity engine: the built-in components the scripts use. They keep their state;
// there is no renderer, no audio output and no collision detection (contacts are delivered by the
// caller with SendMessage and a Collision made with its public constructor).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode
	{
		Force = 0,
		Impulse = 1
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true;

		public Vector3 position
		{
			get { return transform.position; }
			set { transform.position = value; }
		}

		// 力はその場で速度に入る(質量 1): Force はこのフレームの deltaTime 分
		public void AddForce(Vector3 force, ForceMode mode)
		{
			velocity += mode == ForceMode.Force ? force * Time.deltaTime : force;
		}
	}

	public class Collider : Component
	{
	}

	public class BoxCollider : Collider
	{
	}

	public class Collision
	{
		GameObject other;
		Vector3 velocity;

		// 衝突判定はない: 呼び出し側(ホストやテスト)が接触を作って SendMessage で渡す
		public Collision(GameObject other, Vector3 relativeVelocity)
		{
			this.other = other;
			velocity = relativeVelocity;
		}

		public GameObject gameObject { get { return other; } }
		public Vector3 relativeVelocity { get { return velocity; } }
	}

	public class CharacterController : Collider
	{
		public bool isGrounded;

		/// <summary>
		/// Moves the whole motion with no collision, and isGrounded stays as the caller set it;
		/// Unity's Move stops at colliders, updates isGrounded and returns CollisionFlags.
		/// </summary>
		public void Move(Vector3 motion)
		{
			transform.position += motion;
		}
	}

	public class Animator : Behaviour
	{
		public float speed = 1f;
		Dictionary<string, object> parameters = new Dictionary<string, object>();

		public void SetBool(string name, bool value) { parameters[name] = value; }
		/// <summary>
		/// An unknown name gives false silently here; Unity also returns false but logs a warning
		/// that the parameter does not exist.
		/// </summary>
		public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && v is bool b && b; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public float GetFloat(string name) { object v; return parameters.TryGetValue(name, out v) && v is float f ? f : 0f; }
		// トリガーは消費されるまで true の bool として残る
		public void SetTrigger(string name) { parameters[name] = true; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		bool playing;
		bool paused;
		// 一度だけ鳴らした音: 最後の音量と、これまでの全部
		public float lastOneShotVolume;
		public List<AudioClip> oneShots = new List<AudioClip>();

		public bool isPlaying { get { return playing && !paused; } }
		public bool isPaused { get { return playing && paused; } }

		// 音は出ない: 鳴らしたものをログに書く
		public void Play()
		{
			playing = true;
			paused = false;
			Debug.Log("AudioSource: play " + (clip == null ? "nothing" : clip.name) + (loop ? " (loop)" : "") + " at " + volume);
		}

		public void Stop()
		{
			playing = false;
			paused = false;
		}

		public void Pause()
		{
			paused = true;
		}

		public void UnPause()
		{
			paused = false;
		}

		public void PlayOneShot(AudioClip clip)
		{
			Debug.Log("AudioSource: one shot " + (clip == null ? "nothing" : clip.name) + " at " + volume);
			lastOneShotVolume = volume;
			oneShots.Add(clip);
		}
	}

	public class Light : Behaviour
	{
		public float intensity = 1f;
		public Color color = Color.white;
	}

	public class Camera : Behaviour
	{
	}

	public class Renderer : Component
	{
		public int sortingOrder;
		Material own;

		public Material material
		{
			get
			{
				if (own == null) own = new Material();
				return own;
			}
			set { own = value; }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class ParticleSystem : Component
	{
		public float emissionRate = 10f;
	}
}
