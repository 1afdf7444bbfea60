/*
 * Enumerations for level types, impression error codes and status bar behaviour, each with
 * explicit integer values.
 */
namespace ChartboostSDK
{
    public enum CBLevelType
    {
        /// <summary>
        /// Level types start at 1, so default(CBLevelType), which is 0, has no named member.
        /// </summary>
        HIGHEST_LEVEL_REACHED = 1,
        CURRENT_AREA = 2,
        CHARACTER_LEVEL = 3,
        OTHER_SEQUENTIAL = 4,
        OTHER_NONSEQUENTIAL = 5
    }

    public enum CBImpressionError
    {
        Internal = 0,
        InternetUnavailable = 1,
        TooManyConnections = 2,
        WrongOrientation = 3,
        FirstSessionInterstitialsDisabled = 4,
        NetworkFailure = 5,
        NoAdFound = 6,
        /// <summary>
        /// Error codes skip 7, so casting 7 gives an unnamed CBImpressionError value.
        /// </summary>
        ImpressionAlreadyVisible = 8,
        NoHostActivity = 9,
        UserCancellation = 10,
        InvalidLocation = 11,
        VideoUnAvailable = 12,
        VideoIdMissing = 13,
        ErrorPlayingVideo = 14,
        InvalidResponse = 15,
        AssetsDownloadFailure = 16,
        ErrorCreatingView = 17,
        ErrorDisplayingView = 18
    }

    public enum CBStatusBarBehavior
    {
        Ignore = 0,
        RespectButtons = 1,
        Respect = 2
    }
}
