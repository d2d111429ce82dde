namespace Zalvidor.Services
{
    /// <summary>
    /// What opening a system notification does. Travels as an int in intents.
    /// </summary>
    public enum SystemNotificationAction
    {
        InterestingPlace,
        ViewChat,
        ViewChatOverview,
        OpenLocationSetting
    }
}
