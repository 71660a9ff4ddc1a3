// Stand-in for the Unity engine: the player loop that Unity's player runs. The host registers a
// builder for each level (scenes are not written) and plays frames; the tests drive it the same way.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Object> doomed = new List<Object>();
		static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
		internal static string pendingLevel;
		internal static int frame;

		// Builds the level's objects when it loads; a level with no builder loads empty.
		public static void AddLevel(string name, Action build)
		{
			levels[name] = build;
		}

		// One frame: a level that the host asked for between frames loads first; the time moves on,
		// bodies move, Start and Update run on each live behaviour in the order they were added,
		// coroutines go on, then destroys and a level load asked for in the frame happen.
		public static void PlayFrame(float seconds)
		{
			if (pendingLevel != null)
			{
				LoadLevel();
			}
			frame++;
			Time.time += seconds;
			foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
			{
				body.velocity += new Vector2(body.force.x * seconds / body.mass, body.force.y * seconds / body.mass);
				body.force = Vector2.zero;
				Vector3 at = body.transform.position;
				body.transform.position = new Vector3(at.x + body.velocity.x * seconds, at.y + body.velocity.y * seconds, at.z);
			}
			List<MonoBehaviour> live = behaviours.Where(b => !b.destroyed && b.enabled).ToList();
			foreach (MonoBehaviour behaviour in live.Where(b => !b.started))
			{
				behaviour.started = true;
				Call(behaviour, "Start");
			}
			foreach (MonoBehaviour behaviour in live)
			{
				Call(behaviour, "Update");
			}
			foreach (Coroutine coroutine in coroutines.ToList())
			{
				if (coroutine.owner.destroyed || coroutine.Ready && !coroutine.Step())
				{
					coroutines.Remove(coroutine);
				}
			}
			foreach (Object obj in doomed.ToList())
			{
				Kill(obj);
			}
			doomed.Clear();
			if (pendingLevel != null)
			{
				LoadLevel();
			}
		}

		// Destroys every object, keeps the level builders, and starts again at time 0 with no
		// touches, preferences, vibrations or pending load.
		public static void Reset()
		{
			foreach (GameObject go in objects.ToList())
			{
				Kill(go);
			}
			coroutines.Clear();
			doomed.Clear();
			pendingLevel = null;
			Time.time = 0;
			Input.touches = new Touch[0];
			Application.loadedLevelName = "";
			PlayerPrefs.DeleteAll();
			AndroidDevice.vibrations.Clear();
		}

		internal static void Call(MonoBehaviour behaviour, string method)
		{
			MethodInfo info = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			info?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		static void LoadLevel()
		{
			string name = pendingLevel;
			pendingLevel = null;
			foreach (GameObject go in objects.Where(o => !o.keepOnLoad).ToList())
			{
				Kill(go);
			}
			Application.loadedLevelName = name;
			Debug.Log("level: " + name);
			if (levels.TryGetValue(name, out Action build))
			{
				build();
			}
		}

		static void Kill(Object obj)
		{
			obj.destroyed = true;
			if (obj is GameObject go)
			{
				go.components.ForEach(c => c.destroyed = true);
				objects.Remove(go);
			}
			else if (obj is Component component)
			{
				component.gameObject.components.Remove(component);
			}
			behaviours.RemoveAll(b => b.destroyed);
		}
	}
}
