// A stand-in for the OneSignal push-notification SDK, not the real one: only the two types that
// src/OneSignalPlatform.cs names, so that the interface builds. Nothing calls them.
public class OneSignal {
    public enum LOG_LEVEL { NONE, ERROR, INFO, DEBUG }

    public delegate void NotificationReceived(string jsonString);
}
