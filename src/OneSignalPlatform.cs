/*
 * Contract for push-notification calls: log levels, registration, sending, getting and deleting
 * tags, pause state, ids and received-notification dispatch. Every member returns void, so GetTags
 * and IdsAvailable hand nothing back directly.
 */
using System.Collections.Generic;

public interface OneSignalPlatform
{
	void SetLogLevel(OneSignal.LOG_LEVEL logLevel, OneSignal.LOG_LEVEL visualLevel);

	void RegisterForPushNotifications();

	void SendTag(string tagName, string tagValue);

	void SendTags(IDictionary<string, string> tags);

	void GetTags();

	void DeleteTag(string key);

	void DeleteTags(IList<string> keys);

	void OnApplicationPause(bool paused);

	void IdsAvailable();

	void FireNotificationReceivedEvent(string jsonString, OneSignal.NotificationReceived notificationReceived);
}
