/*
 * Awake stores each new instance in the static field, so the most recently woken one wins.
 */
using UnityEngine;

public class InputManager : MonoBehaviour {

	static public InputManager instance = null;

	void Awake(){
		instance = this;
	}
}
