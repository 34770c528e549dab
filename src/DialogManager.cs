/*
 * Awake stores each new instance in the static field, so the most recently woken one wins.
 */
using UnityEngine;

public class DialogManager : MonoBehaviour {

	static public DialogManager instance = null;

	void Awake(){
		instance = this;
	}
}
