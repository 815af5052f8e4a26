/*
 * Names the room and card that a cancel request applies to.
 */
namespace Jalbebex.Common.DeviceIntergration.KeyCard
{
    public class KeyCardCancelRequest
    {
        public string RoomNo { get; set; }
        public string CardId { get; set; }
    }
}
