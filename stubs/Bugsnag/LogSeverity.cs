// Stand-in for LogSeverity of Bugsnag's Unity notifier, which no package registry serves: the values that the code names.
namespace Bugsnag {
	public enum LogSeverity {
		Error
	}
}
