/*
 * Card processing exception with a numeric ErrorCode: the message-only constructor passes -1
 * through the two-argument one, while the parameterless constructor leaves it 0.
 */
using System;

namespace Jalbebex.Common.DeviceIntergration.CreditCard
{
    public class CreditCardProcessingException : ApplicationException
    {
        public CreditCardProcessingException()
        {
        }

        public int ErrorCode { get; set; }

        public CreditCardProcessingException(string message) : this(-1, message)
        {
        }

        public CreditCardProcessingException(int errrorCode, string message) : base(message)
        {
            ErrorCode = errrorCode;
        }
    }
}
