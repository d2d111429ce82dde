namespace Zalvidor.Services
{
    public enum InAppNotificationStyle
    {
        Normal,
        /// <summary>For matches, super likes and chat messages.</summary>
        Special
    }
}
