using System;

namespace Jalbebex.Common.DeviceIntergration.KeyCard
{
    /// <summary>
    /// Данные карты, которые IKeyCardDevice.WriteCard записывает на карту.
    /// </summary>
    public class KeyCardInfo
    {
        /// <summary>
        /// Номер комнаты
        /// </summary>
        public string RoomNo { get; set; }

        /// <summary>
        /// Имя гостя
        /// </summary>
        public string GuestName { get; set; }

        /// <summary>
        /// Начало срока действия карты
        /// </summary>
        public DateTime ValidFrom { get; set; }

        /// <summary>
        /// Окончание срока действия карты
        /// </summary>
        public DateTime ValidTo { get; set; }

        /// <summary>
        /// One line with the room, the guest and the period, for logs.
        /// </summary>
        public string GetCardDescription()
        {
            return $"RoomNo: {RoomNo}, GuestName: {GuestName}, Valid: {ValidFrom:dd.MM.yyyy HH:mm} - {ValidTo:dd.MM.yyyy HH:mm}";
        }
    }
}
