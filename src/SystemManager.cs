using System.Collections.Generic;

public class SystemManager
{
	static public SystemManager instance = new SystemManager();

	/// <summary>
	/// Values handed from one view to another, such as the character a popup shows.
	/// </summary>
	public Dictionary<string, object> bind = new Dictionary<string, object>();
}
