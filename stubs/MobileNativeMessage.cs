// Stand-in for the native pop-up plug-in: the pop-up's title and message are printed, not shown.
using System;

public class MobileNativeMessage {
	public MobileNativeMessage(string title, string message) {
		Console.WriteLine("Pop-up: " + title + ": " + message);
	}
}
