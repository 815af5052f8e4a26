namespace Jalbebex.Common.DeviceIntergration.CreditCard
{
    /// <summary>
    /// Unknown is 0, so an unset CardType reads as Unknown. Later members are numbered by position,
    /// so inserting one mid-list renumbers every stored value after it.
    /// </summary>
    public enum CardType
    {
        Unknown = 0,
        Visa,
        MasterCard,
        CirrusMaestro,
        AmericanExpress,
        DinersClub,
        VisaElectron,
        Pro100,
        Mir
    }

    /// <summary>
    /// Explicit numbers keep stored State values fixed if members are reordered.
    /// </summary>
    public enum CreditCardOperationState
    {
        NotStarted = 0,
        InProcess = 1,
        Suspended = 2,
        Complete = 3,
        Cancelled = 4
    }

    /// <summary>
    /// Same type as CardAuthorizationResult.CardOperation. Explicit numbers keep stored values
    /// stable.
    /// </summary>
    public enum CreditCardOperationType
    {
        Payment = 0,
        Refund = 1,
        Preauthorization = 2,
        ConsumePreauthorization = 3
    }

    /// <summary>
    /// Also carries Initialize and IsInitialized from IJalbebexDeviceV2. The CardAuthorizationResult
    /// from an authorization call is what goes back into SuspendTransaction, CommitTransaction or
    /// RollbackTransaction.
    /// </summary>
    public interface ICreditCardProcessingDevice : IJalbebexDeviceV2
    {
        PinPadTestResult TestPinPad();

        /// <summary>
        /// Основной метод для проведения платежа. 
        /// </summary>
        /// <param name="request">Структура для проведения платежа</param>
        CardAuthorizationResult AuthorizePayment(CardAuthorizationRequest request);

        /// <summary>
        /// Операция возврата по карте
        /// </summary>
        /// <param name="request">Структура для проведения возврата</param>
        /// <returns>Данные об авторизации на карте</returns>
        CardAuthorizationResult AuthorizeRefund(CardAuthorizationRequest request);

        CardAuthorizationResult PreauthorizeCard(CardAuthorizationRequest request);

        /// <summary>
        /// Списание с карты на основании преавторизации
        /// </summary>
        /// <param name="request">Структура для проведения списания</param>
        /// <returns>Данные об авторизации на карте</returns>
        CardAuthorizationResult ConsumePreauthorization(CardAuthorizationRequest request);

        ShiftStatistics CloseDay();

        ShiftStatistics GetShiftStatistics(bool fullReport);

        void SuspendTransaction(CardAuthorizationResult cardOperation);
        
        /// <summary>
        /// Завершить финансовую операцию. Подтверждаем, что операция должна быть проведена.
        /// </summary>
        void CommitTransaction(CardAuthorizationResult cardOperation);

        /// <summary>
        /// Отменить финансовую операцию.
        /// </summary>
        void RollbackTransaction(CardAuthorizationResult cardOperation);

        /// <summary>
        /// Операция позволяет прервать выполнение длительного платежа.
        /// </summary>
        void AbortCurrentTransaction();
    }
}
