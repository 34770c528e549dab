using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Receives the messages that buttons and other views send to a view.
/// </summary>
public interface IRecieverMessage : IEventSystemHandler
{
	void OnRecieve(string callFuncName, GameObject sender, string param);
}
