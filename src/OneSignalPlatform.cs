/// <summary>
/// Operations a platform backend supplies: log levels, push registration, tag send, fetch and
/// delete, pause handling, ID availability and raising received-notification events.
/// </summary>
public interface OneSignalPlatform {
    void SetLogLevel(OneSignal.LOG_LEVEL logLevel, OneSignal.LOG_LEVEL visualLevel);

    void RegisterForPushNotifications();

    void SendTag(string tagName, string tagValue);
    void SendTags(System.Collections.Generic.IDictionary<string, string> tags);
    void GetTags();

    void DeleteTag(string key);
    void DeleteTags(System.Collections.Generic.IList<string> keys);

    void OnApplicationPause(bool paused);

    void IdsAvailable();
    void FireNotificationReceivedEvent(string jsonString, OneSignal.NotificationReceived notificationReceived);
}
