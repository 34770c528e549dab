// Stand-in for the sound player: nothing is played; each call is logged.
using UnityEngine;

public class SoundManager
{
	static public SoundManager instance = new SoundManager();

	public void Play(string path, bool loop, bool x)
	{
		Debug.Log("SoundManager stand-in: Play(" + path + ", " + loop + ", " + x + ")");
	}
}
