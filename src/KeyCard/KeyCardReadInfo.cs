namespace Jalbebex.Common.DeviceIntergration.KeyCard
{
    /// <summary>
    /// Результат чтения карты, возвращаемый IKeyCardDevice.ReadCard.
    /// </summary>
    public class KeyCardReadInfo
    {
        /// <summary>
        /// Состояние карты или результат операции чтения
        /// </summary>
        public string KeyCardStatus { get; set; }
    }
}
