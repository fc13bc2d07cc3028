using System.Collections.Generic;

// Test helper: hears every message that goes down the game's bus (ROOT's CatchMessage calls below it).
public class Heard : ObjBase
{
	public readonly List<string> messages = new List<string>();
	protected override void CatchMessage(string message) { messages.Add(message); }

	// One on ROOT (made if there is none yet).
	public static Heard OnRoot()
	{
		ObjBase.initROOT();
		return ObjBase.ROOT.AddComponent<Heard>();
	}
}
