namespace MiroZa.UI
{
    /// <summary>
    /// Values the whole program reads: the service mode from the application settings, and the
    /// company name of the signed-in user.
    /// </summary>
    public static class RuntimeConfig
    {
        public static bool IsTest => Properties.Settings.Default.IsTest;

        public static string CompanyName { get; set; }
    }
}
