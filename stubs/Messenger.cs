// Stand-in for the messenger script: listeners by message name. Prime31 is only declared,
// nothing from it is called.
using System;
using System.Collections.Generic;

namespace Prime31
{
	class Declared { }
}

public static class Messenger<T>
{
	static Dictionary<string, Action<T>> listeners = new Dictionary<string, Action<T>>();

	public static void AddListener(string eventType, Action<T> handler) => listeners[eventType] = listeners.GetValueOrDefault(eventType) + handler;
	public static void Broadcast(string eventType, T arg) => listeners.GetValueOrDefault(eventType)?.Invoke(arg);
}

public static class Messenger<T, U>
{
	static Dictionary<string, Action<T, U>> listeners = new Dictionary<string, Action<T, U>>();

	public static void AddListener(string eventType, Action<T, U> handler) => listeners[eventType] = listeners.GetValueOrDefault(eventType) + handler;
	public static void Broadcast(string eventType, T arg1, U arg2) => listeners.GetValueOrDefault(eventType)?.Invoke(arg1, arg2);
}
