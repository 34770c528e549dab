// Stand-in for the Unity engine's scripts and their frame loop: MonoBehaviour's messages,
// coroutines, and Engine.Frame, which runs one frame the way Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		bool awoken;
		internal bool started;

		internal bool isRunning { get { return !gameObject.destroyed && gameObject.activeInHierarchy && enabled; } }

		internal void Activate()
		{
			if (!awoken) {
				awoken = true;
				Send("Awake");
			}
			if (enabled)
				Send("OnEnable");
		}

		/// <summary>
		/// Calls the message if the script has it, private ones included. As in Unity, an exception
		/// is logged and the frame goes on.
		/// </summary>
		internal object Send(string message)
		{
			MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			try {
				return method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
			} catch (Exception e) {
				Debug.Log(e);
				return null;
			}
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine(this, routine);
			coroutine.Step();
			if (!coroutine.done)
				Engine.coroutines.Add(coroutine);
			return coroutine;
		}

		public void StopCoroutine(Coroutine routine)
		{
			routine.done = true;
		}

		internal override Component CopyTo(GameObject copy)
		{
			MonoBehaviour behaviour = (MonoBehaviour)base.CopyTo(copy);
			behaviour.awoken = false;
			behaviour.started = false;
			return behaviour;
		}
	}

	public class Coroutine
	{
		internal readonly MonoBehaviour owner;
		readonly IEnumerator routine;
		internal bool done;
		int frame;
		double wakeTime;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}

		internal bool isReady { get { return Engine.frameCount > frame && Engine.time >= wakeTime; } }

		internal void Step()
		{
			try {
				done = !routine.MoveNext();
			} catch (Exception e) {
				Debug.Log(e);
				done = true;
			}
			frame = Engine.frameCount;
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			wakeTime = wait == null ? 0 : Engine.time + wait.seconds;
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Engine
	{
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static int frameCount;
		internal static double time;

		/// <summary>
		/// One frame of Time.deltaTime: Start where it is due, Update, then the coroutines that
		/// are ready. A coroutine stops with its object.
		/// </summary>
		public static void Frame()
		{
			frameCount++;
			time += Time.deltaTime;
			foreach (MonoBehaviour behaviour in Running())
				if (!behaviour.started && behaviour.isRunning) {
					behaviour.started = true;
					if (behaviour.Send("Start") is IEnumerator routine)
						behaviour.StartCoroutine(routine);
				}
			foreach (MonoBehaviour behaviour in Running())
				if (behaviour.started && behaviour.isRunning)
					behaviour.Send("Update");
			foreach (Coroutine coroutine in coroutines.ToArray())
				if (!coroutine.owner.isRunning)
					coroutine.done = true;
				else if (!coroutine.done && coroutine.isReady)
					coroutine.Step();
			coroutines.RemoveAll(coroutine => coroutine.done);
		}

		static MonoBehaviour[] Running()
		{
			return GameObject.All().SelectMany(obj => obj.GetComponents<MonoBehaviour>()).Where(behaviour => behaviour.isRunning).ToArray();
		}
	}
}
