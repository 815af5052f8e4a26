using System;
using System.Collections.Generic;

namespace Jalbebex.Common.DeviceIntergration.CreditCard
{
    /// <summary>
    /// Информация о типе и операции карты
    /// </summary>
    [Serializable]
    public class CardAuthorizationResult
    {
        /// <summary>
        /// Created on first read of Checks, so a result built or deserialized without receipt lines
        /// still returns an empty list, not null.
        /// </summary>
        private List<string> _checks;

        /// <summary>
        /// True, если финансовая операция прошла успешно.
        /// Рекомендуется вызывать метод CommitTransaction() для всех транзакций, у которых IsSuccess == true.
        /// Рекомендуется вызывать метод RollbackTransaction() для всех транзакций, у которых IsSuccess == false.
        /// </summary>
        public bool IsSuccess { get; set; }

        /// <summary>
        /// Код ошибки. Данный код назначается платежной системой.
        /// </summary>
        public string ErrorCode { get; set; }

        /// <summary>
        /// Сумма проведенной операции в деньгах.
        /// </summary>
        public decimal Amount { get; set; }

        /// <summary>
        /// Сообщение, которое отобразится в случае успешного или неуспешного проведения операции.
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// Тип карты.
        /// </summary>
        public CardType CardType { get; set; }

        /// <summary>
        /// Код авторизации, выданный эквайером. По этому коду можно идентифицировать транзакцию в процессинговой системе.
        /// </summary>
        public string AuthCode { get; set; }

        /// <summary>
        /// Ссылочный номер транзакции по операции, присваивается эквайером. По этому коду можно идентифицировать транзакцию в процессинговой системе.
        /// </summary>
        public string RRN { get; set; }

        /// <summary>
        /// Уникальный идентификатор карты
        /// </summary>
        public string CardId { get; set; }

        /// <summary>
        /// Track2 карты, который считал пинпад.
        /// </summary>
        public string Track2 { get; set; }

        public int TransNumber { get; set; } // без него нельзя отменить операцию
        public CreditCardOperationState State { get; set; }

        /// <summary>
        /// Список строк для чека, выдаваемых пинпадом
        /// </summary>
        public List<string> Checks
        {
            // Checks has no setter, so callers fill it by adding to the returned list and cannot
            // replace the list.
            get
            {
                if (_checks == null)
                {
                    _checks = new List<string>();
                }

                return _checks;
            }
        }

        /// <summary>
        /// Последние 4 цифры карточного номера (для записи в журнал платежей. Будут маскированы все цифры за исключением четырех последних.)
        /// </summary>
        public string Last4Digits { get; set; }

        /// <summary>
        /// Тип операции (оплата, возврат)
        /// </summary>
        public CreditCardOperationType CardOperation { get; set; }
        public string Hash { get; set; }
        public string ExtraTransactionId { get; set; }
        public string ExtraData { get; set; }
        public string CardIssuer { get; set; }
        public string ReceiptNo { get; set; }
        public DateTime? ProcessingDateTime { get; set; }

        /// <summary>
        /// Only the listed fields go into the log text. Checks, Track2, TransNumber, State, Hash,
        /// Last4Digits and ProcessingDateTime are not written.
        /// </summary>
        public override string ToString()
        {
            return string.Format("\n[CardAuthorizationResult]\n" +
                                 "CardOperation:      '{0}'\n" +
                                 "Amount:             '{1}'\n" +
                                 "ErrorCode:          '{2}'\n" +
                                 "IsSuccess:          '{3}'\n" +
                                 "Message:            '{4}'\n" +
                                 "CardType:           '{5}'\n" +
                                 "CardIssuer:         '{6}'\n" +
                                 "CardId:             '{7}'\n" +
                                 "AuthCode:           '{8}'\n" +
                                 "ExtraData:          '{9}'\n" +
                                 "ReceiptNo:          '{10}'\n" +
                                 "RRN:                '{11}'\n" +
                                 "ExtraTransactionId: '{12}'"
            , CardOperation, Amount, ErrorCode, IsSuccess, Message, CardType, CardIssuer, CardId, AuthCode, ExtraData, ReceiptNo, RRN, ExtraTransactionId);
        }

        /// <summary>
        /// Collects messages from several steps, one per line. A null or empty Message is replaced
        /// rather than extended, so no leading newline appears: "A" then "B" gives "A\nB".
        /// Appending null to "A" gives "A\n".
        /// </summary>
        public void AppendMessage(string message)
        {
            if (string.IsNullOrEmpty(Message))
            {
                Message = message;
            }
            else
            {
                Message = Message + "\n" + message;
            }
        }
    }
}
