/*
 * Wraps a pin pad check's integer error code, where zero means success: IsOK and StatusString both
 * derive from ErrorCode, the latter returning a connected message for 0 and embedding the code
 * otherwise.
 */
namespace Jalbebex.Common.DeviceIntergration.CreditCard
{
    public class PinPadTestResult
    {
        public virtual bool IsOK
        {
            get { return ErrorCode == 0; }
        }

        public int ErrorCode { get; set; }

        public PinPadTestResult()
        { }

        public PinPadTestResult(int errorCode)
        {
            ErrorCode = errorCode;
        }

        public virtual string StatusString
        {
            get
            {
                if (ErrorCode == 0)
                {
                    return "Пинпад подключен";
                }
                
                return string.Format("Ошибка при проверке пинпада. Код ошибки: {0}", ErrorCode);
            }
        }
    }
}
