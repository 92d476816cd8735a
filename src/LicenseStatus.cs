namespace SolsaTor
{
    /// <summary>
    /// Enumerates the possible license statuses.
    /// </summary>
    public enum LicenseStatus
    {
        /// <summary>
        /// Explicit numbers fix each status; Expired is zero, the default value.
        /// </summary>
        Expired = 0,
        DemoKey = 1,
        LicenseOk = 2,
        Invalid = 3,
        NeedsActivation = 4
    };
}
