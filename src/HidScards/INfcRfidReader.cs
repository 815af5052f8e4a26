using System;

namespace Jalbebex.Common.DeviceIntergration.HidScards
{
    /// <summary>
    /// Also carries Initialize and IsInitialized from IJalbebexDeviceV2. Being IDisposable, the
    /// owner disposes the reader when done with it.
    /// </summary>
    public interface INfcRfidReader : IJalbebexDeviceV2, IDisposable
    {
        /// <summary>
        /// Sets when new nfc card is read.
        /// </summary>
        event EventHandler<CardReadEventArgs> OnCardInserted;

        /// <summary>
        /// True if some nfc reader is connected to pc
        /// </summary>
        bool HasConnectedReaders { get; }

        void StartListening();
        void EndListening();
    }
}
