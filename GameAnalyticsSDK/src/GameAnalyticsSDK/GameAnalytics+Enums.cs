namespace GameAnalyticsSDK
{
    /// <summary>
    /// Game analytics error severity.
    /// </summary>
    public enum GAErrorSeverity
    {
        /// <summary>
        /// Ordered by increasing severity from 1 to 5; 0 means not set.
        /// </summary>
        Undefined = 0,
        Debug = 1,
        Info = 2,
        Warning = 3,
        Error = 4,
        Critical = 5
    }

    /// <summary>
    /// GA gender.
    /// </summary>
    public enum GAGender
    {
        /// <summary>
        /// Zero means not set.
        /// </summary>
        Undefined = 0,
        male = 1,
        female = 2
    }
    /// <summary>
    /// GA progression status.
    /// </summary>
    public enum GAProgressionStatus
    {
        /// <summary>
        /// Zero means not set.
        /// </summary>
        Undefined = 0,
        Start = 1,
        Complete = 2,
        Fail = 3
    }

    /// <summary>
    /// GA resource flow type.
    /// </summary>
    public enum GAResourceFlowType
    {
        /// <summary>
        /// Source adds to a resource balance and Sink spends from it.
        /// </summary>
        Undefined = 0,
        Source = 1,
        Sink = 2
    }
}
