/*
 * Creates a new application domain rooted at the given assembly path and stores the parent process
 * id in that domain's data. It then loads the publishing bridge loader from that path inside the
 * new domain and has it register on the named pipe.
 */
using Lantedor.ServiceModel.Interop;
using System;
using System.IO;

namespace Lantedor.ServiceModel.Host
{
    static class BridgeController
    {
        public static void RegisterBridge(string serviceDomainId, string assemblyPath, string namedPipeName, int parentProcessId)
        {
            // Create new domain and save parent processId.
            AppDomainSetup appDomainSetup = new AppDomainSetup();
            appDomainSetup.ApplicationBase = assemblyPath;
            AppDomain newDomain = AppDomain.CreateDomain(serviceDomainId, null, appDomainSetup);
            newDomain.SetData("ParentProcessId", parentProcessId);

            // LoadBridge in service domain.
            string assemblyFullPath = Path.Combine(assemblyPath, "Lantedor.ServiceModel.Publishing.dll");
            // The type is created from the file in the new domain and cast to the interface; the
            // cast throws if that type does not implement it.
            IServiceDomainBridgeLoader serviceHostBridge = (IServiceDomainBridgeLoader)newDomain.CreateInstanceFromAndUnwrap(assemblyFullPath, "Lantedor.ServiceModel.Publishing.ServiceDomainBridgeLoader");
            serviceHostBridge.RegisterBridge(namedPipeName);
        }
    }
}
