// Stand-in for the Unity engine's event system: delivers a message to the handlers on an object.
namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler
	{
	}

	public class BaseEventData
	{
	}

	public static class ExecuteEvents
	{
		public delegate void EventFunction<T>(T handler, BaseEventData eventData);

		/// <summary>
		/// Calls each T component of an active target; a null target does nothing.
		/// </summary>
		public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
		{
			if (target == null || !target.activeInHierarchy)
				return false;
			T[] handlers = target.GetComponents<T>();
			foreach (T handler in handlers)
				functor(handler, eventData);
			return handlers.Length > 0;
		}

		/// <summary>
		/// Executes on the first object from root up its parents that has a T, and returns it.
		/// </summary>
		public static GameObject ExecuteHierarchy<T>(GameObject root, BaseEventData eventData, EventFunction<T> callbackFunction) where T : IEventSystemHandler
		{
			for (Transform transform = root.transform; transform != null; transform = transform.parent)
				if (Execute(transform.gameObject, eventData, callbackFunction))
					return transform.gameObject;
			return null;
		}
	}
}
