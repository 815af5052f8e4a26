using System;

namespace Jalbebex.Common.DeviceIntergration.HidScards
{
    /// <summary>
    /// Arguments of INfcRfidReader.OnCardInserted: the id of the card that was read.
    /// </summary>
    public class CardReadEventArgs : EventArgs
    {
        public CardReadEventArgs(string cardId)
        {
            CardId = cardId;
        }

        public string CardId { get; }
    }
}
