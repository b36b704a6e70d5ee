namespace ChartboostSDK
{
    /// Click error types
    public enum CBClickError {
        /// <summary>
        /// With no explicit values, UriInvalid is 0.
        /// </summary>
        UriInvalid,
        UriUnrecognized,
        AgeGateFailure,
        Internal
    }

    /// Defined level types
    public enum CBLevelType {
        /// <summary>
        /// Numbering starts at 1, so CURRENT_AREA is 2 and OTHER_NONSEQUENTIAL is 5.
        /// </summary>
        HIGHEST_LEVEL_REACHED = 1,
        CURRENT_AREA,
        CHARACTER_LEVEL,
        OTHER_SEQUENTIAL,
        OTHER_NONSEQUENTIAL
    };

    /// Android status bar behavior to use for Chartboost views
    public enum CBStatusBarBehavior {
        Ignore,
        RespectButtons,
        Respect
    };
}
