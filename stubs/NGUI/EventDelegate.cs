// Part of the stand-in for the NGUI toolkit: EventDelegate, a call to a method by name on a MonoBehaviour
// (as set up in the inspector or by code), or to a plain callback.
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

[System.Serializable]
public class EventDelegate
{
	public delegate void Callback();

	/// <summary>
	/// One argument of the target method; its value is passed when the delegate runs. Bound to obj and field, the
	/// value is that field or property of obj as it reads at the time of the call (e.g. an input's "value").
	/// </summary>
	[System.Serializable]
	public class Parameter
	{
		public Object obj;
		public string field;
		object mValue;

		public object value
		{
			get
			{
				string name = @field;
				if (obj == null || string.IsNullOrEmpty(name)) return mValue;
				const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
				PropertyInfo property = obj.GetType().GetProperty(name, flags);
				return property != null ? property.GetValue(obj) : obj.GetType().GetField(name, flags).GetValue(obj);
			}
			set { mValue = value; }
		}
	}

	public MonoBehaviour target;
	public string methodName;
	Callback mCallback;
	MethodInfo mMethod;
	Parameter[] mParameters = new Parameter[0];

	/// <summary>One entry per parameter of the target method, in order.</summary>
	public Parameter[] parameters { get { return mParameters; } }

	public EventDelegate(Callback call) { mCallback = call; }

	/// <summary>Binds to the method of that name on the target's class or its bases, public or not.</summary>
	public EventDelegate(MonoBehaviour target, string methodName)
	{
		this.target = target;
		this.methodName = methodName;
		const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		for (System.Type t = target != null ? target.GetType() : null; t != null && mMethod == null; t = t.BaseType)
			mMethod = t.GetMethod(methodName, flags);
		if (mMethod == null)
		{
			Debug.LogWarning("EventDelegate: no method " + methodName + " on " + (target != null ? target.GetType().Name : "null"));
			return;
		}
		mParameters = new Parameter[mMethod.GetParameters().Length];
		for (int i = 0; i < mParameters.Length; i++) mParameters[i] = new Parameter();
	}

	/// <summary>Runs the callback, or the target method with the parameter values. False when there is nothing to call.</summary>
	public bool Execute()
	{
		if (mCallback != null) { mCallback(); return true; }
		if (mMethod == null || target == null) return false;
		ParameterInfo[] infos = mMethod.GetParameters();
		object[] args = new object[infos.Length];
		for (int i = 0; i < args.Length; i++)
		{
			System.Type type = infos[i].ParameterType;
			args[i] = mParameters[i].value ?? (type.IsValueType ? System.Activator.CreateInstance(type) : null);
		}
		try { mMethod.Invoke(target, args); }
		catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
		return true;
	}

	/// <summary>Runs every delegate of the list; a delegate may remove itself from the list while it runs.</summary>
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; )
		{
			EventDelegate del = list[i];
			if (del != null) del.Execute();
			if (i < list.Count && list[i] == del) i++;
		}
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		EventDelegate del = new EventDelegate(callback);
		list.Add(del);
		return del;
	}
}
