/*
 * Holds a recipient's bank name and payment account.
 */
namespace Jalbebex.Common.DeviceIntergration.Fiscals
{
    public class RecipientInfo
    {
        public RecipientInfo()
        {
        }

        public string BankName { get; set; }

        public string PaymentAccount { get; set; }
    }
}
