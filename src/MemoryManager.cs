/*
 * Awake stores each new instance in the static field, so the most recently woken one wins.
 */
using UnityEngine;

public class MemoryManager : MonoBehaviour {

	static public MemoryManager instance = null;

	void Awake(){
		instance = this;
	}
}
