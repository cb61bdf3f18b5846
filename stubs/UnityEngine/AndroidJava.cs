// Part of the stand-in for the Unity engine (DESIGN.md): Unity's bridge to the Java side of the device. A Java class
// is the C# class marked [JavaClass("a.b.C")] (the Java side stand-in lives in stubs/AndroidJava); calls reach its
// public methods by name and arity, and the Java side calls back into C# through AndroidJavaProxy.Invoke.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class JavaClassAttribute : Attribute
	{
		public readonly string className;
		public JavaClassAttribute(string className) { this.className = className; }
	}

	public delegate void AndroidJavaRunnable();

	public class AndroidJavaObject
	{
		internal readonly object target;
		internal readonly Type type;
		internal AndroidJavaObject(object target, Type type) { this.target = target; this.type = type; }

		public void Call(string methodName, params object[] args) => Java.Invoke(type, target, methodName, args);
		public void CallStatic(string methodName, params object[] args) => Java.Invoke(type, null, methodName, args);
		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) => Java.To<ReturnType>(Java.Invoke(type, null, methodName, args));

		public FieldType GetStatic<FieldType>(string fieldName)
		{
			const BindingFlags flags = BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy;
			var f = type.GetField(fieldName, flags);
			if (f != null) return Java.To<FieldType>(f.GetValue(null));
			var p = type.GetProperty(fieldName, flags);
			if (p != null) return Java.To<FieldType>(p.GetValue(null));
			// An unknown field throws MissingFieldException in this stub, where Unity throws
			// AndroidJavaException, and a public static property of that name is read as well as a
			// field.
			throw new MissingFieldException("java.lang.NoSuchFieldError: " + type.FullName + "." + fieldName);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		/// <summary>
		/// The class is looked up among loaded C# types marked with JavaClassAttribute, and a name
		/// with no match throws TypeLoadException here, unlike Unity, which throws
		/// AndroidJavaException.
		/// </summary>
		public AndroidJavaClass(string className) : base(null, Java.Find(className)) { }
	}

	// C# implementation of a Java interface: the Java side calls Invoke, which calls this object's own method of that name.
	public class AndroidJavaProxy
	{
		internal readonly string javaInterfaceName;
		public AndroidJavaProxy(string javaInterface) { javaInterfaceName = javaInterface; }

		public virtual AndroidJavaObject Invoke(string methodName, object[] args)
		{
			args = args ?? new object[0];
			for (var t = GetType(); t != null && t != typeof(AndroidJavaProxy); t = t.BaseType)
				foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == methodName && Java.Fits(m, args, out var conv)) return Java.Wrap(Java.Run(m, this, conv));
			throw new MissingMethodException("No such proxy method: " + javaInterfaceName + "." + methodName + " with " + args.Length + " arguments");
		}
	}

	internal static class Java
	{
		static readonly Dictionary<string, Type> classes = new Dictionary<string, Type>();

		internal static Type Find(string className)
		{
			if (classes.TryGetValue(className, out var found)) return found;
			foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (asm != typeof(Java).Assembly && !Array.Exists(asm.GetReferencedAssemblies(), n => n.Name == typeof(Java).Assembly.GetName().Name)) continue;
				Type[] types;
				try { types = asm.GetTypes(); }
				catch (ReflectionTypeLoadException e) { types = e.Types; }
				foreach (var t in types)
					if (t != null && t.GetCustomAttribute<JavaClassAttribute>() is JavaClassAttribute a && a.className == className) return classes[className] = t;
			}
			throw new TypeLoadException("java.lang.ClassNotFoundException: " + className);
		}

		internal static object Invoke(Type type, object target, string name, object[] args)
		{
			args = args ?? new object[0];
			var unwrapped = Array.ConvertAll(args, a => a is AndroidJavaObject j ? j.target : a);
			var flags = BindingFlags.Public | BindingFlags.FlattenHierarchy | (target == null ? BindingFlags.Static : BindingFlags.Instance);
			foreach (var m in type.GetMethods(flags))
				if (m.Name == name && Fits(m, unwrapped, out var conv)) return Run(m, target, conv);
			// A method is chosen by name, arity and convertible argument types, the first fitting
			// one found, not by a JNI signature as in Unity. No match throws
			// MissingMethodException here, where Unity throws AndroidJavaException.
			throw new MissingMethodException("java.lang.NoSuchMethodError: " + type.FullName + "." + name + " with " + args.Length + " arguments");
		}

		// Same arity, and each argument fits the parameter (numbers converted where needed).
		internal static bool Fits(MethodInfo m, object[] args, out object[] conv)
		{
			var ps = m.GetParameters();
			conv = null;
			if (ps.Length != args.Length) return false;
			var r = new object[args.Length];
			for (int i = 0; i < ps.Length; i++)
			{
				var pt = ps[i].ParameterType;
				if (args[i] == null) { if (pt.IsValueType && Nullable.GetUnderlyingType(pt) == null) return false; }
				else if (pt.IsInstanceOfType(args[i])) r[i] = args[i];
				else if (pt.IsPrimitive && args[i] is IConvertible)
				{
					try { r[i] = Convert.ChangeType(args[i], pt); } catch (Exception) { return false; }
				}
				else return false;
			}
			conv = r;
			return true;
		}

		internal static object Run(MethodInfo m, object target, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
		}

		internal static AndroidJavaObject Wrap(object v) => v == null ? null : v as AndroidJavaObject ?? new AndroidJavaObject(v, v.GetType());

		internal static T To<T>(object v)
		{
			if (typeof(AndroidJavaObject).IsAssignableFrom(typeof(T))) return (T)(object)Wrap(v);
			if (v == null) return default;
			if (v is T t) return t;
			return (T)Convert.ChangeType(v, typeof(T));
		}
	}
}
