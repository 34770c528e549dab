/*
 * Awake stores each new instance in the static field, so the most recently woken one wins.
 */
using UnityEngine;

public class ServerManager : MonoBehaviour {

	static public ServerManager instance = null;

	void Awake(){
		instance = this;
	}
}
