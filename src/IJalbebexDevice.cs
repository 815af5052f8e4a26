/*
 * Base WCF service contract whose only operation is Initialize; IJalbebexDeviceV2 adds an
 * IsInitialized flag.
 */
using System.ServiceModel;

namespace Jalbebex.Common.DeviceIntergration
{
    [ServiceContract]
    public interface IJalbebexDevice
    {
        [OperationContract]
        void Initialize(string configuration);
    }

    public interface IJalbebexDeviceV2 : IJalbebexDevice
    {
        bool IsInitialized { get; }
    }
}
