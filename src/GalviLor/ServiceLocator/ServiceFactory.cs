namespace GalviLor.ServiceLocator
{
    /// <summary>
    /// Builds the instance of a registered service when it is first located.
    /// </summary>
    public interface ServiceFactory<TInstance>
    {
        TInstance CreateInstance();
    }
}
