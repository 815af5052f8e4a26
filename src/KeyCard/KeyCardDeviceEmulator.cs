using Common.Logging;

namespace Jalbebex.Common.DeviceIntergration.KeyCard
{
    /// <summary>
    /// Эмулятор кодировщика карт
    /// </summary>
    public class KeyCardDeviceEmulator : IKeyCardDeviceEx
    {
        public const string DeviceInterfaceName = "Keylock.Emulator";

        protected static ILog Log = LogManager.GetLogger(typeof(KeyCardDeviceEmulator));

        public KeyCardReadInfo ReadCard()
        {
            Log.InfoFormat("ReadCard()");
            return new KeyCardReadInfo
            {
                KeyCardStatus = "Операция не поддерживается"
            };
        }

        public void WriteCard(KeyCardInfo cardInfo, string userName, CardCreationMode mode)
        {
            // A null cardInfo fails here, before any form is shown.
            Log.InfoFormat("WriteCard issued by: {0}, cardInfo: {1}, Creation Mode: {2}", userName, cardInfo.GetCardDescription(), mode);
            KeyCardEntryForm.Show(cardInfo);
        }

        /// <summary>
        /// Accepts any configuration and stores nothing.
        /// </summary>
        public void Initialize(string configuration)
        {
        }

        public void CancelCard(KeyCardCancelRequest cardInfo)
        {
            // MessageBox.Show is modal, so the call returns only after the user closes the box.
            System.Windows.Forms.MessageBox.Show(
                "Cancelling key for RoomNo='" + cardInfo.RoomNo + "' and CardId='" +
                cardInfo.CardId + "'");
        }
    }
}
