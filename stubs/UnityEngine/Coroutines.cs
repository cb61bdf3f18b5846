// Part of the stand-in for the Unity engine (DESIGN.md): coroutines, Invoke, the yield instructions and WWW.
// There is no network here: a WWW never connects anywhere and finishes after one frame with an error.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator root;
		internal string method;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal double until;
		internal int frame;
		internal bool done;
		internal Coroutine() { }
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public abstract class CustomYieldInstruction
	{
		public abstract bool keepWaiting { get; }
	}

	public sealed class WaitWhile : CustomYieldInstruction
	{
		readonly Func<bool> predicate;
		public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
		public override bool keepWaiting => predicate();
	}

	public class WWW : CustomYieldInstruction, IDisposable
	{
		readonly int frame;
		public WWW(string url) : this(url, null, null) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			frame = Time.frame;
			Debug.Log("WWW " + (postData == null ? "GET " : "POST ") + url + ": no network in this stand-in");
		}
		public string url { get; }
		public bool isDone => Time.frame > frame;
		public string error => isDone ? "no network in this stand-in" : null;
		/// <summary>
		/// The response is always empty and Dispose does nothing, unlike Unity's WWW, which returns
		/// the downloaded data and aborts a running request on Dispose.
		/// </summary>
		public string text => "";
		public byte[] bytes => new byte[0];
		public Dictionary<string, string> responseHeaders => new Dictionary<string, string>();
		public override bool keepWaiting => !isDone;
		public void Dispose() { }
	}

	internal static class Scheduler
	{
		internal sealed class Invocation { internal MonoBehaviour owner; internal string name; internal double at; internal bool gone; }

		internal static readonly List<Coroutine> running = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string method)
		{
			if (!Engine.Running(owner.gameObject))
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			if (routine == null) { Debug.LogError("StartCoroutine: the routine is null"); return null; }
			var c = new Coroutine { owner = owner, root = routine, method = method };
			c.stack.Push(routine);
			running.Add(c);
			Step(c);
			return c;
		}

		static bool Ready(Coroutine c)
		{
			if (c.frame >= Time.frame) return false; // never resumes in the frame it yielded in
			switch (c.wait)
			{
				case WaitForSeconds _: return Time.Reached(c.until);
				case CustomYieldInstruction y: return !y.keepWaiting;
				case Coroutine n: return n.done;
				case AsyncOperation a: return a.isDone;
				default: return true; // null or anything else: next frame
			}
		}

		// Runs the coroutine until it yields; a yielded IEnumerator runs nested, inside it.
		static void Step(Coroutine c)
		{
			while (true)
			{
				var top = c.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Engine.Report(e); c.done = true; return; }
				if (c.done) return;
				if (!more)
				{
					c.stack.Pop();
					if (c.stack.Count == 0) { c.done = true; return; }
					continue;
				}
				var y = top.Current;
				if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
				c.wait = y;
				c.frame = Time.frame;
				if (y is WaitForSeconds w) c.until = Time.now + w.seconds;
				return;
			}
		}

		// Once a frame, after Update: resume the coroutines whose wait is over and call the Invokes that are due.
		internal static void Tick()
		{
			foreach (var c in running.ToArray())
			{
				if (c.done) continue;
				if (c.owner.destroyed) { c.done = true; continue; }
				bool ready;
				try { ready = Ready(c); }
				catch (Exception e) { Engine.Report(e); c.done = true; continue; }
				if (ready) Step(c);
			}
			running.RemoveAll(c => c.done);
			foreach (var i in invokes.ToArray())
			{
				if (i.gone || !Time.Reached(i.at)) continue;
				i.gone = true;
				if (i.owner.destroyed) continue;
				var m = Engine.FindMethod(i.owner.GetType(), i.name, 0);
				if (m == null) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.name + " couldn't be called.");
				else Engine.Call(i.owner, m);
			}
			invokes.RemoveAll(i => i.gone);
		}

		internal static void Stop(Predicate<Coroutine> which)
		{
			foreach (var c in running) if (which(c)) c.done = true;
		}

		internal static void StopAll(MonoBehaviour mb, bool invokesToo)
		{
			Stop(c => ReferenceEquals(c.owner, mb));
			if (invokesToo) CancelInvokes(mb, null);
		}

		// The pending Invokes of mb: all of them, or those of one method.
		internal static void CancelInvokes(MonoBehaviour mb, string name)
		{
			foreach (var i in invokes) if (ReferenceEquals(i.owner, mb) && (name == null || i.name == name)) i.gone = true;
		}

		internal static void Clear()
		{
			running.Clear();
			invokes.Clear();
		}
	}
}
