using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays one named animation on its object's Image. The commands are "interval,&lt;seconds&gt;",
/// "asprite,&lt;sprite&gt;" (shown for one interval) and "change,&lt;animName&gt;" (hands over to that
/// animation on the same object); after the last command it starts over.
/// </summary>
public class UtilAnimation : MonoBehaviour
{
	public string animName;
	public bool isAnimating;
	public string[] command;

	int index;
	float interval;
	float wait;

	void Update ()
	{
		if (!isAnimating || command == null) {
			index = 0;
			wait = 0;
			return;
		}
		wait -= Time.deltaTime;
		for (int i = 0; i < command.Length && wait <= 0 && isAnimating; i++) {
			if (index >= command.Length) {
				index = 0;
			}
			string[] split = command[index++].Split(',');
			if (split[0] == "interval") {
				float.TryParse(split[1], out interval);
			} else if (split[0] == "asprite") {
				GetComponent<Image>().sprite = Resources.Load<Sprite>(split[1]);
				wait += interval;
			} else if (split[0] == "change") {
				isAnimating = false;
				foreach (UtilAnimation anim in GetComponents<UtilAnimation>()) {
					if (anim.animName == split[1]) {
						anim.isAnimating = true;
					}
				}
			}
		}
	}
}
