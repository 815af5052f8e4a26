using System.Collections.Generic;

namespace Jalbebex.Common.DeviceIntergration.DocumentRecognition
{
    /// <summary>
    /// Интерфейс для сканирования документов
    /// </summary>
    public interface IRecognitionDevice : IJalbebexDevice
    {
        /// <summary>
        /// Список сканнеров доступных для сканирования
        /// </summary>
        List<KeyValuePair<int, string>> GetScannersList();

        /// <summary>
        /// Выбор сканнера по Id и настройка сканнера по settings файлу
        /// </summary>
        /// <param name="scannerId">Id сканера </param>
        /// <param name="settingsXml">xml конфигурация для настройки сакнера</param>
        void SetScanner(int scannerId, string settingsXml);

        /// <summary>
        /// Получение Xml с текущими настройками сканера
        /// </summary>
        string GetCurrentScannerSettingsXml();

        /// <summary>
        /// Получение Id установленного сканера
        /// </summary>
        int GetCurrentScanner();

        /// <summary>
        /// Сканирование и распознавание документа контрагента по определенному темплейту
        /// </summary>
        /// <param name="templateId">Имя уже настроенного темплейта</param>
        RecognitionResult ScanAndRecognize(string templateId);

        /// <summary>
        /// Распознавание выбранного файла по определенному темплейту
        /// </summary>
        /// <param name="templateName">Имя уже настроенного темплейта</param>
        RecognitionResult Recognize(string imagePath, string templateName);

        /// <summary>
        /// Список доступных темплейтов, разрабтанных в приложении
        /// </summary>
        RecognitionTemplate[] GetSupportedTemplates();

    }
}
