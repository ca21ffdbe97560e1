namespace Lantedor.ServiceModel.Interop
{
    /// <summary>
    /// Loads the bridge between the service domain and its parent process.
    /// </summary>
    public interface IServiceDomainBridgeLoader
    {
        /// <summary>
        /// Leaves the bridge listening on the named pipe before it returns.
        /// </summary>
        void RegisterBridge(string namedPipeName);
    }
}
