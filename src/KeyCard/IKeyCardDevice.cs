/*
 * WCF key card contract: read a card, or write card data for a user, copying or replacing per
 * mode.
 */
using System.ServiceModel;

namespace Jalbebex.Common.DeviceIntergration.KeyCard
{
    [ServiceContract]
    public interface IKeyCardDevice : IJalbebexDevice
    {
        [OperationContract]
        KeyCardReadInfo ReadCard();

        [OperationContract]
        void WriteCard(KeyCardInfo cardInfo, string userName, CardCreationMode mode);
    }

}
