/*
 * An exception type for recognition-device errors, with an optional message.
 */
using System.Xml.Serialization;


using System;


namespace Jalbebex.Common.DeviceIntergration.DocumentRecognition
{
    public class RecognitionDeviceException : ApplicationException
    {
        public RecognitionDeviceException()
        {
        }

        public RecognitionDeviceException(string message)
            : base(message)
        {
        }
    }
}
