// The game's ObjectMessage<T>: a message type that a GameObject's handlers subscribe to, delivered to one GameObject at a time.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class ObjectMessage<T> {

	// handlers per GameObject, keyed by its instance id
	static Dictionary<int, Action<T>> handlers = new Dictionary<int, Action<T>>();

	public static void Subscribe(GameObject p_obj, Action<T> p_handler) {
		Action<T> current;
		handlers.TryGetValue(p_obj.GetInstanceID(), out current);
		handlers[p_obj.GetInstanceID()] = current + p_handler;
	}

	public static void Unsubscribe(GameObject p_obj, Action<T> p_handler) {
		Action<T> current;
		if (!handlers.TryGetValue(p_obj.GetInstanceID(), out current)) {
			return;
		}
		current -= p_handler;
		if (current == null) {
			handlers.Remove(p_obj.GetInstanceID());
		} else {
			handlers[p_obj.GetInstanceID()] = current;
		}
	}

	/// <summary>
	/// Calls the handlers the object subscribed; false when it has none, so nothing was delivered.
	/// </summary>
	public static bool SendMessage(GameObject p_obj, T p_message) {
		Action<T> current;
		if (!handlers.TryGetValue(p_obj.GetInstanceID(), out current)) {
			return false;
		}
		current(p_message);
		return true;
	}
}
