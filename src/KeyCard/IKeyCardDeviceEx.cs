using System.ServiceModel;

namespace Jalbebex.Common.DeviceIntergration.KeyCard
{
    /// <summary>
    /// Extends IKeyCardDevice, so an implementation also provides ReadCard, WriteCard and
    /// Initialize.
    /// </summary>
    public interface IKeyCardDeviceEx : IKeyCardDevice
    {
        /// <summary>
        /// if RealCardUID is set, then request cancelation of specified card, otherwise just try to cancel card inseted into drive
        /// </summary>
        [OperationContract]
        void CancelCard(KeyCardCancelRequest cardInfo);
    }
}
