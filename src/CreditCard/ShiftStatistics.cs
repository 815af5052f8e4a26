/*
 * Holds the outcome of CloseDay or GetShiftStatistics from the card device: a success flag, error
 * code, message and receipt lines, with a ToString that dumps them.
 */
using System.Collections.Generic;

namespace Jalbebex.Common.DeviceIntergration.CreditCard
{
    public class ShiftStatistics
    {
        private List<string> _checks;
        public bool IsSuccess { get; set; }
        public string ErrorCode { get; set; }

        /// <summary>
        /// Created lazily on first read, so callers can Add without a null check; the setter may
        /// store null, which the next read replaces with an empty list.
        /// </summary>
        public List<string> Checks
        {
            get
            {
                if (_checks == null)
                {
                    _checks = new List<string>();
                }

                return _checks;
            }
            set { _checks = value; }
        }

        public string Message { get; set; }

        public override string ToString()
        {
            return string.Format("\n[ShiftStaticstics]\n" +
                                 "IsSucces:   {0}\n" +
                                 "ErrorCode:  {1}\n" +
                                 "Message:    {2}\n" +
                                 "Checks:\n------------------------\n{3}\n------------------------"
            , IsSuccess, ErrorCode, Message, string.Join("\n", Checks));
        }
    }
}
