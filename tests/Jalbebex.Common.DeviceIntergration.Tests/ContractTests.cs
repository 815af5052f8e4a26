/*
 * Pins down small contracts of the library's result and interop types. It checks how authorization
 * messages are joined and how the pin-pad status reads for code zero versus an error code. It also
 * checks how shift statistics print their checks between separator lines, and that the
 * reader-state struct has the memory layout WinSCard expects.
 */
using System;
using System.Runtime.InteropServices;
using Jalbebex.Common.DeviceIntergration.CreditCard;
using Jalbebex.Common.DeviceIntergration.HidScards;
using Xunit;

namespace Jalbebex.Common.DeviceIntergration.Tests
{
    public class ContractTests
    {
        [Fact]
        public void AuthorizationMessagesGoOnePerLine()
        {
            var result = new CardAuthorizationResult();

            result.AppendMessage("Оплата одобрена");
            result.AppendMessage("Код 00");

            // Two appends give exactly one bare \n between the messages and none at the end;
            // joining with Environment.NewLine would produce \r\n on Windows and fail this check.
            Assert.Equal("Оплата одобрена\nКод 00", result.Message);
        }

        [Fact]
        public void PinPadStatusTellsSuccessFromAnError()
        {
            Assert.True(new PinPadTestResult(0).IsOK);
            Assert.Equal("Пинпад подключен", new PinPadTestResult(0).StatusString);
            Assert.False(new PinPadTestResult(4134).IsOK);
            Assert.Equal("Ошибка при проверке пинпада. Код ошибки: 4134", new PinPadTestResult(4134).StatusString);
        }

        [Fact]
        public void ShiftStatisticsListItsChecks()
        {
            var statistics = new ShiftStatistics { IsSuccess = true, ErrorCode = "0", Message = "Смена закрыта" };
            statistics.Checks.Add("ИТОГ 1000.00");
            statistics.Checks.Add("ОПЕРАЦИЙ 3");

            var text = statistics.ToString();

            Assert.Contains("Message:    Смена закрыта", text);
            Assert.Contains("------------------------\nИТОГ 1000.00\nОПЕРАЦИЙ 3\n------------------------", text);
        }

        [Fact]
        public void ReaderStateIsLaidOutAsWinSCardReaderState()
        {
            // SCARD_READERSTATEW: two pointers, three DWORDs, then 36 ATR bytes.
            var readerState = typeof(INfcRfidReader).Assembly.GetType("Jalbebex.Common.DeviceIntergration.HidScards.ReaderState");
            // The ATR follows two pointers and three 4-byte DWORDs: on 64-bit that is 2*8+12 = 28,
            // on 32-bit 2*4+12 = 20.
            var atrOffset = 2 * IntPtr.Size + 12;

            // UserData is the second pointer, so it sits directly after the first one, at offset
            // IntPtr.Size.
            Assert.Equal(IntPtr.Size, (int)Marshal.OffsetOf(readerState, "UserData"));
            Assert.Equal(atrOffset, (int)Marshal.OffsetOf(readerState, "Atr"));
            // Total size is the end of the 36 ATR bytes rounded up to pointer alignment: on 64-bit
            // 28+36 = 64, already a multiple of 8; on 32-bit 20+36 = 56, a multiple of 4.
            Assert.Equal((atrOffset + 36 + IntPtr.Size - 1) / IntPtr.Size * IntPtr.Size, Marshal.SizeOf(readerState));
        }
    }
}
