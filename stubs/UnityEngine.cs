/*
 * A plain stand-in for the parts of the Unity engine that these scripts call, not Unity.
 * Scene plays the frames in Unity's order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.UI {}
namespace UnityEngine.EventSystems {}

namespace UnityEngine {
	public record struct Vector2(float x, float y);

	public record struct Vector3(float x, float y, float z) {
		public static Vector3 zero => default;
		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
		public Vector3 normalized => magnitude > 0 ? this * (1 / magnitude) : zero;
		public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
		public static Vector3 operator *(Vector3 a, float f) => new(a.x * f, a.y * f, a.z * f);
		public override string ToString() => $"({x:0.0}, {y:0.0}, {z:0.0})";
	}

	public struct Quaternion {
		public Vector3 eulerAngles;
		public static Quaternion identity => default;
		public static Quaternion Euler(Vector3 e) => new() { eulerAngles = e };
		public static Quaternion LookRotation(Vector3 v) => Euler(new(0, MathF.Atan2(v.x, v.z) * 180 / MathF.PI, 0));
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => Euler(a.eulerAngles + new Vector3(0, ((b.eulerAngles.y - a.eulerAngles.y) % 360 + 540) % 360 - 180, 0) * t);
	}

	public enum KeyCode { W, A, S, D }

	public static class Time {
		public static float time, deltaTime = .02f;
	}

	public static class Input {
		public static HashSet<KeyCode> keys = new();
		public static bool[] mouse = new bool[2], held = new bool[2];
		public static Vector3 mousePosition;
		public static bool GetKey(KeyCode k) => keys.Contains(k);
		public static bool GetMouseButtonDown(int b) => mouse[b] && !held[b];
		public static bool GetMouseButtonUp(int b) => !mouse[b] && held[b];
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
	}

	public class Object {
		GameObject owner => this as GameObject ?? ((Component)this).gameObject;
		public static implicit operator bool(Object o) => o is not null && !o.owner.gone;

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Component {
			var o = original.gameObject;
			var g = new GameObject(o.name, o.tag);
			(g.transform.position, g.transform.rotation) = (position, rotation);
			// Unlike Unity, which clones the whole hierarchy with deep copies of serialized
			// fields, this copies only the object's own components, shallowly, and no children.
			foreach (var c in o.parts.Skip(1)) g.add((Component)c.MemberwiseClone());
			return (T)g.parts[o.parts.IndexOf(original)];
		}

		/// <summary>
		/// Unlike Unity, which destroys only a given component and defers removal to the end of the
		/// frame, this removes the whole GameObject at once.
		/// </summary>
		public static void Destroy(Object o) {
			Scene.objects.Remove(o.owner);
			o.owner.transform.parent = null;
			o.owner.gone = true;
		}
	}

	public class GameObject : Object {
		public string name, tag;
		public Transform transform;
		internal List<Component> parts = new();
		internal bool gone, prefab;

		public GameObject(string name, string tag = "Untagged", bool prefab = false) {
			(this.name, this.tag, this.prefab) = (name, tag, prefab);
			if (!prefab) Scene.objects.Add(this);
			transform = AddComponent<Transform>();
		}

		public static GameObject Find(string name) => Scene.objects.Find(g => g.name == name);
		public T GetComponent<T>() => parts.OfType<T>().FirstOrDefault();
		public T AddComponent<T>() where T : Component, new() => (T)add(new T());

		internal Component add(Component c) {
			c.gameObject = this;
			parts.Add(c);
			if (!prefab && c is MonoBehaviour m) Scene.fresh.Add(m);
			return c;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation;
		Transform up;
		List<Transform> children = new();
		float yaw => rotation.eulerAngles.y * MathF.PI / 180;
		public Vector3 forward => new(MathF.Sin(yaw), 0, MathF.Cos(yaw));
		public Transform parent {
			get => up;
			set { up?.children.Remove(this); up = value; value?.children.Add(this); }
		}
		public int childCount => children.Count;
		public Transform GetChild(int i) => children[i];
	}

	public class MonoBehaviour : Component {
		public void Invoke(string method, float time) => InvokeRepeating(method, time, 0);
		public void InvokeRepeating(string method, float time, float repeatRate) => Scene.invokes.Add((this, method, Time.time + time, repeatRate));
		public void CancelInvoke(string method) => Scene.invokes.RemoveAll(i => i.by == this && i.method == method);
		internal void call(string method, params object[] args) {
			if (this) GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
		}
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		/// <summary>
		/// Unlike Unity, mass is taken as 1, and there is no gravity or drag.
		/// </summary>
		public void AddForce(Vector3 force) => velocity += force * Time.deltaTime;
	}

	public class Collider : Component {
		public float radius = .5f;
	}

	public record struct Ray(Vector3 origin, Vector3 direction);

	public struct RaycastHit {
		public Vector3 point;
	}

	public static class Physics {
		/// <summary>
		/// Unlike Unity, colliders are ignored: the ray meets the plane y = 0 and counts as a hit
		/// only if that point lies ahead.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hit) {
			float t = -ray.origin.y / ray.direction.y;
			hit = new() { point = ray.origin + ray.direction * t };
			return t >= 0;
		}
	}

	public class Camera : Component {
		public static Camera main => Scene.objects.Find(g => g.tag == "MainCamera")?.GetComponent<Camera>();
		/// <summary>
		/// Camera rotation and projection are ignored, unlike Unity: each pixel away from (400,
		/// 300) moves the point 0.02 along x or z.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 p) => new(transform.position + new Vector3(p.x - 400, 0, p.y - 300) * .02f, new(0, -1, 0));
	}

	public class AudioClip {
		public string name;
	}

	public class AudioSource : Component {
		public void PlayOneShot(AudioClip clip, float volume = 1) => Console.WriteLine($"sound {clip.name} {volume}");
	}

	public class RectTransform : Component {
		public Vector2 sizeDelta;
	}

	public static class Scene {
		public static List<GameObject> objects = new();
		internal static List<MonoBehaviour> fresh = new();
		internal static List<(MonoBehaviour by, string method, float at, float every)> invokes = new();
		static HashSet<(Collider, Collider)> touching = new();

		public static void Clear() {
			objects.Clear();
			fresh.Clear();
			invokes.Clear();
			Input.keys.Clear();
			Input.mouse = new bool[2];
			Input.held = new bool[2];
			Time.time = 0;
		}

		public static void Frame() {
			Time.time = MathF.Round(Time.time / Time.deltaTime + 1) * Time.deltaTime;
			for (List<MonoBehaviour> started; fresh.Count > 0;) {
				(started, fresh) = (fresh, new());
				started.ForEach(m => m.call("Start"));
			}
			each("FixedUpdate");
			foreach (var r in all<Rigidbody>()) r.transform.position += r.velocity * Time.deltaTime;
			var was = touching;
			touching = new();
			var colliders = all<Collider>();
			// Unlike Unity, every Collider is a sphere and every overlapping pair triggers, with
			// no Rigidbody or trigger flag needed.
			foreach (var a in colliders) foreach (var b in colliders)
				if (a != b && (a.transform.position - b.transform.position).magnitude < a.radius + b.radius && touching.Add((a, b)) && !was.Contains((a, b)))
					foreach (var m in a.gameObject.parts.OfType<MonoBehaviour>().ToList()) if (b) m.call("OnTriggerEnter", b);
			each("Update");
			for (int due; (due = invokes.FindIndex(i => i.at <= Time.time + 1e-4f)) >= 0;) {
				var i = invokes[due];
				if (i.every > 0) invokes[due] = i with { at = i.at + i.every };
				else invokes.RemoveAt(due);
				i.by.call(i.method);
			}
			Input.held = (bool[])Input.mouse.Clone();
		}

		static List<T> all<T>() => objects.SelectMany(g => g.parts.OfType<T>()).ToList();
		static void each(string method) => all<MonoBehaviour>().ForEach(m => m.call(method));
	}
}
