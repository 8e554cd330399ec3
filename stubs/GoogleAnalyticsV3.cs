// Stand-in for the analytics plug-in: each hit is printed, not sent.
using System;

public class GoogleAnalyticsV3 {
	static readonly GoogleAnalyticsV3 instance = new GoogleAnalyticsV3();

	public static GoogleAnalyticsV3 getInstance() {
		return instance;
	}

	public void LogScreen(AppViewHitBuilder builder) {
		Console.WriteLine("Analytics screen: " + builder.screenName);
	}

	public void LogEvent(EventHitBuilder builder) {
		Console.WriteLine("Analytics event: " + builder.category + " / " + builder.action + " / " + builder.label);
	}
}

public class AppViewHitBuilder {
	internal string screenName;

	public AppViewHitBuilder SetScreenName(string screenName) {
		this.screenName = screenName;
		return this;
	}
}

public class EventHitBuilder {
	internal string category, action, label;

	public EventHitBuilder SetEventCategory(string category) {
		this.category = category;
		return this;
	}

	public EventHitBuilder SetEventAction(string action) {
		this.action = action;
		return this;
	}

	public EventHitBuilder SetEventLabel(string label) {
		this.label = label;
		return this;
	}
}
