// Stand-in for the Unity engine's components and UI, not the engine itself: plain state holders, and a
// Rigidbody that integrates forces with gravity above a flat ground at y = 0. Only what src/ and
// example/ call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public float pitch = 1, volume = 1;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public override string State() { return "AudioSource " + (isPlaying ? "playing" : "stopped") + (volume != 1 ? " volume " + volume : "") + (pitch != 1 ? " pitch " + pitch : ""); }
	}

	public class AudioListener : Behaviour { }
	public class Camera : Behaviour { }
	public class Collider : Component { }

	public class Collision
	{
		public GameObject gameObject;
		public Collision(GameObject other) { gameObject = other; }
	}

	public class Sprite : Object { }
	public class Material : Object { }

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		/// <summary>The triangles of each submesh.</summary>
		public int[][] triangles = { new int[0] };
		public int subMeshCount { get { return triangles.Length; } }
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
		/// <summary>
		/// Here mesh and sharedMesh are one field; in Unity, reading mesh gives the filter its own
		/// copy of the shared mesh.
		/// </summary>
		public Mesh sharedMesh { get { return mesh; } set { mesh = value; } }
		public override string State() { return "MeshFilter " + (mesh == null ? "empty" : mesh.vertices.Length + " vertices"); }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] sharedMaterials = new Material[0];
		/// <summary>
		/// Reading material returns the first shared material itself; Unity instead makes and
		/// returns a copy for this renderer.
		/// </summary>
		public Material material { get { return sharedMaterials.FirstOrDefault(); } set { sharedMaterials = new[] { value }; } }
		public override string State() { return GetType().Name + (enabled ? " on " : " off ") + string.Join(",", sharedMaterials.Select(m => m.name)); }
	}

	public class MeshRenderer : Renderer { }

	public class Rigidbody : Component
	{
		public float mass = 1;
		public Vector3 velocity, angularVelocity;
		Vector3 force, torque;

		public void AddForce(Vector3 f) { force += f; }
		public void AddRelativeTorque(float x, float y, float z) { torque += new Vector3(x, y, z); }

		internal void Step(float dt)
		{
			velocity += (force / mass + new Vector3(0, -9.81f, 0)) * dt;
			angularVelocity += torque / mass * dt;
			force = torque = Vector3.zero;
			var p = transform.position + velocity * dt;
			// Bodies are held at y = 0 as if on flat ground; Unity has no such floor, and a body
			// falls until a collider stops it.
			if (p.y < 0) { p.y = 0; velocity.y = Math.Max(0, velocity.y); }
			transform.position = p;
			if (angularVelocity != Vector3.zero) transform.localRotation = transform.localRotation * Quaternion.Euler(angularVelocity * dt * Mathf.Rad2Deg);
		}

		public override string State() { return "Rigidbody at " + transform.position + " velocity " + velocity; }
	}

	public class AnimationState { public float speed = 1; }

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		/// <summary>The default clip, and after a Play the clip last played.</summary>
		public string clip;
		public bool isPlaying;
		public AnimationState this[string name] { get { AnimationState s; if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState(); return s; } }
		public bool Play() { return Play(clip); }
		/// <summary>
		/// Any name plays and true is returned; Unity returns false for a clip the Animation does
		/// not have.
		/// </summary>
		public bool Play(string animation) { clip = animation; isPlaying = true; return true; }
		public override string State() { return "Animation " + (isPlaying ? "playing " + clip + " speed " + this[clip].speed : "stopped"); }
	}

	public class Animator : Behaviour
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { bool b; return bools.TryGetValue(name, out b) && b; }
		public override string State() { return "Animator " + string.Join(" ", bools.Select(p => p.Key + "=" + p.Value)); }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
		public float fillAmount = 1;
		public override string State() { return "Image" + (sprite ? " sprite " + sprite.name : "") + (color.a < 1 ? " alpha " + color.a : "") + (fillAmount < 1 ? " fill " + fillAmount : ""); }
	}

	public class Text : Behaviour
	{
		public string text = "";
		public override string State() { return "Text \"" + text + "\""; }
	}

	public class Slider : Behaviour
	{
		public float value;
		public override string State() { return "Slider " + value; }
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
		public override string State() { return "Button" + (interactable ? "" : " (not interactable)"); }

		public class ButtonClickedEvent
		{
			List<Action> calls = new List<Action>();
			public void AddListener(Action call) { calls.Add(call); }
			public void Invoke() { foreach (var c in calls) c(); }
		}
	}
}
