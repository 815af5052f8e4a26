/*
 * Defines the value sets used by fiscal printer code: payment kinds, agent roles, check item
 * kinds, payment types, printer error kinds and item status. Most members carry explicit numbers
 * starting at 1, while FiscalPaymentType and FiscalPrinterErrorType count on from 1 by position,
 * so reordering those changes their values.
 */
using System;
using System.ComponentModel;

namespace Jalbebex.Common.DeviceIntergration.Fiscals
{
    public enum PaymentKind
    {
        PrepaymentFull = 1,
        PrepaymentPartial = 2,
        Advance = 3,
        FullPayment = 4,
        PartialPaymentAndCredit = 5,
        Credit = 6,
        CreditPayment = 7
    }

    /// <summary>
    /// Each member is a distinct bit, so roles combine with |; for example PaymentAgent | Agent is
    /// 4 + 64 = 68, and None (0) means no bits set.
    /// </summary>
    [Flags]
    public enum AgentType
    {
        None = 0,
        BankPaymentAgent = 1,
        BankPaymentSubAgent = 1 << 1,
        PaymentAgent = 1 << 2,
        PaymentSubAgent = 1 << 3,
        Attorney = 1 << 4,
        Commissioner = 1 << 5,
        Agent = 1 << 6
    }

    public enum CheckItemType
    {
        Good = 1,
        ExciseGood = 2,
        Job = 3,
        Service = 4,
        GamblingRate = 5,
        GamblingGain = 6,
        LotteryTicket = 7,
        LotteryWin = 8,
        IntellectualActivity = 9,
        Payment = 10,
        AgentRevenue = 11,
        CompositeSubject = 12,
        OtherSubject = 13,
    }

    public enum FiscalPaymentType
    {
        Cash = 1,
        External,
        Bonus,
        CreditCard,
        Other,
        Advance,
        Credit
    }

    /// <summary>
    /// Members after GenericError take 2 and 3 by position; their Description attributes hold the
    /// user-facing text for those errors.
    /// </summary>
    public enum FiscalPrinterErrorType
    {
        // используется по умолчанию
        GenericError = 1,
        [Description("В принтере закончилась бумага")]
        NoPaper,
        [Description("К компьютеру подключено несколько устройств, нужное устройство не задано")]
        DeviceNotSelected
    }

    public enum ItemStatus
    {
        Ok,
        Warn,
        Error
    }
}
