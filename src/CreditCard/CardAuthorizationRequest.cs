/*
 * Input for the card processing device's payment, refund, preauthorization and consume calls:
 * transaction identifiers, Track2, amount, an earlier authorization code and reference numbers. It
 * holds only settable properties with no validation, plus a ToString for diagnostic text.
 */
using System;

namespace Jalbebex.Common.DeviceIntergration.CreditCard
{
    public class CardAuthorizationRequest
    {
        public string TransactionId { get; set; }
        public string Track2 { get; set; }
        public decimal Amount { get; set; }
        public string AuthCode { get; set; }
        public string ExtraTransactionId { get; set; }
        public int? DepartmentId { get; set; }
        public string PreauthorizationReferenceNumber { get; set; }
        public string CardHash { get; set; }
        public string InvoiceNumber { get; set; } // Свой номер для продажного чека
        public string RRN { get; set; }
        public DateTime? DateTimeAut { get; set; }

        public override string ToString()
        {
            // Prints ten properties one per line in quotes, with DateTimeAut under the DateTime
            // label; CardHash is not printed, and null values show as empty quotes.
            return string.Format("\n[CardAuthorizationRequest]\n" +
                                 "TransactionId       '{0}'\n" +
                                 "Track2:             '{1}'\n" +
                                 "Amount:             '{2}'\n" +
                                 "AuthCode:           '{3}'\n" +
                                 "ExtraTransactionId: '{4}'\n" +
                                 "DepartmentId:       '{5}'\n" +
                                 "InvoiceNumber:      '{6}'\n" +
                                 "RRN:                '{7}'\n" +
                                 "DateTime:           '{8}'\n" +
                                 "PreauthRefNumber:   '{9}'"
                , TransactionId, Track2, Amount, AuthCode, ExtraTransactionId, DepartmentId, InvoiceNumber, RRN, DateTimeAut, PreauthorizationReferenceNumber);
        }
    }
}
