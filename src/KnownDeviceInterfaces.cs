namespace Jalbebex.Common.DeviceIntergration
{
    /// <summary>
    /// Interface names that identify a device driver; configurations match on these strings, so
    /// changing one breaks stored settings.
    /// </summary>
    public static class KnownDeviceInterfaces
    {
        #region FiscalPrinter

        /// <summary>
        /// Fiscal printer emulator.
        /// </summary>
        public static readonly string FiscalEmulator = "Fiscal.Emulator";

        /// <summary>
        /// По форме карты
        /// </summary>
        public static readonly string FiscalConsoleEmulator = "Fiscal.ConsoleEmulator";

        /// <summary>
        /// Штрих М
        /// <para>Протокол v 5.5.1</para>
        /// </summary>
        public static readonly string FiscalShtrih = "Fiscal.Shtrih";
        
        /// <summary>
        /// Штрих m или ЯрТех в варианте Штриха c ФН ЯРУС 
        /// </summary>
        public static readonly string FiscalShtrih2 = "Fiscal.Shtrih2";

        /// <summary>
        /// ИСКРА.
        /// </summary>
        public static readonly string FiscalISKRA = "Fiscal.ISKRA";

        /// <summary>
        /// ИСКРА+(Сыктывкар 2017).
        /// </summary>
        public static readonly string FiscalIskra2 = "Fiscal.Iskra2";

        /// <summary>
        /// ИСКРА+(Сыктывкар 2016).
        /// </summary>
        public static readonly string FiscalAtol = "Fiscal.Atol";

        /// <summary>
        /// ИТ2016 Тольяттинский Атол 2 на платформе Штриха 
        /// </summary>
        public static readonly string FiscalAtol2 = "Fiscal.Atol2";
        
        /// <summary>
        /// Атол 2017 далее Атол10
        /// </summary>
        public static readonly string FiscalAtol10 = "Fiscal.Atol10";

        /// <summary>
        /// УНИЭП
        /// </summary>
        public static readonly string FiscalRti1000 = "Fiscal.Rti1000";

        /// <summary>
        /// Искра, но COM-порт или USB-порт принтера
        /// </summary>
        public static readonly string FiscalSpark = "Fiscal.Spark";

        /// <summary>
        /// Мария-507Ф
        /// </summary>
        public static readonly string FiscalMaria = "Fiscal.Maria";

        /// <summary>
        /// Help Micro
        /// </summary>
        public static readonly string FiscalHelpMicro = "Fiscal.HelpMicro";

        /// <summary>
        /// ККМ (МСТ)-Ф Исполнение 09, в варианте ИККС (iKC-e260T)
        /// </summary>
        public static readonly string FiscalIkce260T = "Fiscal.IKC-E260T";

        /// <summary>
        /// IKS-T82F
        /// </summary>
        public static readonly string FiscalIkcT82F = "Fiscal.IKS-T82F";

        /// <summary>
        /// Empirija is CEM Co.Ltd. tm
        /// </summary>
        public static readonly string FiscalEmpirija = "Fiscal.Empirija";

        /// <summary>
        /// Datecs is Datecs PIC tm
        /// </summary>
        public static readonly string FiscalDatecs = "Fiscal.Datecs";

        /// <summary>
        /// Hungary KEHmTest1 via CompugensPrinterDriverSerialNumber. Import data include fiscalPrinterLogFilePath and ReceiptMail and ReceiptMobile to register client 
        /// </summary>
        public static readonly string FiscalHungaryQR = "Fiscal.HungaryQR";

        /// <summary>
        /// Hungary KEHmTest1 via cloudPrint Application. Collect data to online store receiptMail, receiptMobile, client  to export StoreName, SerialNumber, Product, Amount,BuyerName,RequestId
        /// </summary>
        public static readonly string FiscalSzamlazz = "Fiscal.Szamlazz";

        #endregion

        #region KeyCards

        /// <summary>
        /// Key-card encoder emulator; must stay equal to KeyCardDeviceEmulator.DeviceInterfaceName.
        /// </summary>
        public static readonly string KeyLockEmulator = "Keylock.Emulator";

        /// <summary>
        /// Interface for INHOVA mifare key encoder.
        /// </summary>
        public static readonly string KeyLockInhova = "Keylock.Inhova";

        /// <summary>
        /// SALTO Systems
        /// https://developer.saltosystems.com/documentation/overview/
        /// </summary>
        public static readonly string KeyLockSalto = "Keylock.Salto";

        /// <summary>
        /// Декодер электронных карт для электромеханических или электронных замков
        /// </summary>
        public static readonly string KeyLockSigur = "Keylock.Sigur";

        /// <summary>
        /// Universal key card encoder via COM/TCP port
        /// </summary>
        public static readonly string KeyLockOrbita = "Keylock.Orbita";

        /// <summary>
        /// ADEL NT-1 key card encoder
        /// </summary>
        public static readonly string KeyLockAdel = "Keylock.Adel";

        /// <summary>
        /// Dialock Hotel Lock
        /// Dialock.ru Hotel Lock via TCP-IP http://www.dialock.ru/Docs/Ukr_Main2012_1.pdf
        /// </summary>
        public static readonly string KeyLockDialock = "Keylock.Dialock";


        /// <summary>
        /// Dialock Hotel Lock 1.1.3.73
        /// </summary>
        public static readonly string KeyLockSmartLock = "Keylock.SmartLock";

        /// <summary>
        /// Интеграция с замками VingCard (Assa-Abloy) и кодировщиками ключ-карт VingCard VisiOnline
        /// Vision On-Line WebSite 10.2.0
        /// </summary>
        public static readonly string KeyLockVingCard = "Keylock.VingCard";

        /// <summary>
        /// Интеграция с замками Assa-Abloy Vision ACS
        ///  via TCP-IP
        /// </summary>
        public static readonly string KeyLockVisionline = "Keylock.Visionline";

        /// <summary>
        /// Интеграция с кодировщиком ключ-карт Kaba Saflok
        /// DLL crypt2.dll (первый экземпляр)  c.\Program Files(x86)\kaba\CoOP\bin(в лаборатории и при настройке)
        /// Настраивается в ФО – Параметры – Серийное подключение СОМ
        /// </summary>
        public static readonly string KeyLockKaba = "Keylock.Kaba";
        /// <summary>
        /// Интеграция с комплексом Kaba Saflok
        /// Добавлены метод "Сброс карт проживания" и событие "Статус кодирования карты"
        /// http://support.saflok.com:7080/media/att/ifc/2.0/integration_guide_ru_rev1.pdf
        /// </summary>
        public static readonly string KeyLockKabaTcp = "Keylock.KabaTcp";

        /// <summary>
        /// Omnitec key-card locks.
        /// </summary>
        public static readonly string KeyLockOmnitec = "Keylock.Omnitec";

        /// <summary>
        /// Интеграция с замками Hape Hune
        /// </summary>
        public static readonly string KeyLockHune = "Keylock.Hune";


        /// <summary>
        /// Интеграция с системой электронных ключей и карт доступа
        /// Hoist Guard
        /// </summary>
        public static readonly string KeyLockHoist = "Keylock.Hoist";


        /// <summary>
        /// Parica DLL of Curamak
        /// </summary>
        public static readonly string KeyLockLias = "Keylock.Lias";

        /// <summary>
        /// Fias AssaSoft 
        /// </summary>
        public static readonly string KeyLockFias = "Keylock.Fias";

        /// <summary>
        /// IronLogic
        /// </summary>
        public static readonly string KeyLockIronLogic = "Keylock.IronLogic";

        /// <summary>
        /// SmartLock Era
        /// </summary>
        public static readonly string KeyLockEra = "Keylock.Era";

        /// <summary>
        /// Srpski VStec Onnilock
        /// </summary>
        public static readonly string KeyLockOnity = "Keylock.Onity";

        /// <summary>
        /// Assa Abloy для отелей через интерфейс REST Api
        /// </summary>
        public static readonly string KeyLockRest = "Keylock.Rest";

        /// <summary>
        /// i-Locks integration https://hrs.i-locks.com/
        /// </summary>
        public static readonly string KeyLockILocks = "Keylock.ILocks";

        /// <summary>
        /// Quick Control intergration
        /// </summary>
        public static readonly string KeyLockQControl = "Keylock.QControl";

        /// <summary>
        /// Cisa key encoders
        /// </summary>
        public static readonly string KeyLockCisa = "Keylock.Cisa";

        /// <summary>
        /// Xeeder key encoders TCPDLL is sdk.src\vc\xeeder_sdk\Demo3\xkl_api_v3.dll, C:\Program Files(x86)\Xeeder\XKL-3 SDK Demo\XKLDemo3.exe (TCP - 192.168.90.145: 5010)
        /// </summary>
        public static readonly string KeyLockXeeder = "Keylock.Xeeder";

        /// <summary>
        /// China key locks
        /// </summary>
        public static readonly string China1 = "Keylock.China1";

        /// <summary>
        /// Bonwin Key Lock
        /// </summary>
        public static readonly string KeyLockBonwin = "Keylock.Bonwin";

        /// <summary>
        /// Rayo Key Lock
        /// </summary>
        public static readonly string KeyLockRayo = "Keylock.Rayo";

        /// <summary>
        /// OZLock
        /// KeyProgrammer.dll, PDA(version 1.9.6), Egzaminator_PL
        /// </summary>
        public static readonly string KeyLockOZLock = "KeyLock.OZLock";

        #endregion

        #region Recognition

        /// <summary>
        /// Document reader names, one per recognition engine, plus an emulator.
        /// </summary>
        public static readonly string EmulatorReader = "Recognition.Emulator";
        public static readonly string AbbyyPassportReader = "Recognition.AbbyyPassportReader";
        public static readonly string CognitiveReader = "Recognition.CognitiveReader";
        public static readonly string RegulaReader = "Recognition.RegulaReader";

        #endregion

        #region CreditCardTerminal

        /// <summary>
        /// Card payment terminal names; the Spasibo variant is a separate interface from the plain
        /// Sberbank one.
        /// </summary>
        public static readonly string CreditCardTerminalEmulator = "CreditCardTerminal.Emulator";
        public static readonly string SberbankCreditCardInterface = "CreditCardTerminal.Sberbank";
        public static readonly string Arcus2CreditCardInterface = "CreditCardTerminal.Arcus2";
        public static readonly string TrposCreditCardInterface = "CreditCardTerminal.Trpos";
        public static readonly string SberbankCreditCardSbasiboInterface = "CreditCardTerminal.Sberbank.Spasibo";
        public static readonly string UcsCreditCardInterface = "CreditCardTerminal.Ucs";

        #endregion

        #region Nfc

        /// <summary>
        /// HID RFID reader for NFC cards.
        /// </summary>
        public static readonly string NfcHidRfidReader = "Nfc.Hid";

        #endregion
    }
}
