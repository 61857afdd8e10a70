// Stand-in for the game engine's script life cycle (UnityEngine): behaviours, coroutines and the frame driver the host runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		List<Coroutine> routines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine(routine);
			c.Step();
			if (!c.done) routines.Add(c);
			return c;
		}

		internal void StepCoroutines()
		{
			foreach (Coroutine c in routines.ToArray())
				c.Step();
			routines.RemoveAll(c => c.done);
		}

		internal override Component Copy()
		{
			MonoBehaviour copy = (MonoBehaviour)base.Copy();
			copy.awoken = copy.started = false;
			copy.routines = new List<Coroutine>();
			return copy;
		}
	}

	public class Coroutine
	{
		readonly IEnumerator routine;
		object wait;
		internal bool done;

		internal Coroutine(IEnumerator routine) { this.routine = routine; }

		internal void Step()
		{
			WaitForSeconds seconds = wait as WaitForSeconds;
			if (seconds != null && Time.time < seconds.until) return;
			Coroutine inner = wait as Coroutine;
			if (inner != null && !inner.done) return;
			if (routine.MoveNext()) wait = routine.Current;
			else done = true;
		}
	}

	/// <summary>Waits on scaled time, so a time scale of 0 holds it.</summary>
	public class WaitForSeconds
	{
		internal readonly float until;
		public WaitForSeconds(float seconds) { until = Time.time + seconds; }
	}

	/// <summary>What the engine's player loop does: 60 frames a second of Awake, Start, Update and coroutines.</summary>
	public static class Engine
	{
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		public static void Frame()
		{
			Time.Advance();
			// Each phase reads the live behaviours again: the one before may have turned objects on or off.
			foreach (MonoBehaviour b in Live().Where(b => !b.awoken))
			{
				b.awoken = true;
				Call(b, "Awake");
			}
			foreach (MonoBehaviour b in Live().Where(b => b.enabled && !b.started))
			{
				b.started = true;
				Call(b, "Start");
			}
			foreach (MonoBehaviour b in Live().Where(b => b.enabled && b.started))
				Call(b, "Update");
			foreach (MonoBehaviour b in Live())
				b.StepCoroutines();
			Input.Clear();
		}

		/// <summary>Empties the scene, for a host that builds it again.</summary>
		public static void Reset()
		{
			GameObject.All.Clear();
			Time.timeScale = 1f;
		}

		static List<MonoBehaviour> Live()
		{
			return GameObject.All.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
		}

		internal static void Call(Component c, string methodName)
		{
			Type type = c.GetType();
			string key = type.FullName + "." + methodName;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				m = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				methods[key] = m;
			}
			if (m == null) return;
			IEnumerator routine = m.Invoke(c, null) as IEnumerator;
			if (routine != null) ((MonoBehaviour)c).StartCoroutine(routine);
		}
	}
}
