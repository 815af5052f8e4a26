/*
 * Exception for key card device errors that carries an error code and, optionally, a description
 * of the device settings.
 */
using System;

namespace Jalbebex.Common.DeviceIntergration.KeyCard
{
    public class KeyCardDeviceException : Exception
    {
        /// <summary>
        /// Информация о настройках устройства
        /// </summary>
        public string DeviceSettingsInfo { get; set; }

        /// <summary>
        /// Код ошибки
        /// </summary>
        public string ErrorCode { get; set; }

        public KeyCardDeviceException(string deviceSettingsInfo, string errorCode, string message) : base(message)
        {
            DeviceSettingsInfo = deviceSettingsInfo;
            ErrorCode = errorCode;
        }

        /// <summary>
        /// Leaves DeviceSettingsInfo null.
        /// </summary>
        public KeyCardDeviceException(string errorCode, string message) : base(message)
        {
            ErrorCode = errorCode;
        }
    }
}
