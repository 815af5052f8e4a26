/*
 * Base class for key card encoders whose settings object is read from an XML string. A caller
 * first calls Initialize, which fills DeviceSettings either from the XML or from
 * GetDefaultSettings. Subclasses then implement ReadCard and WriteCard and read their options from
 * DeviceSettings.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using Common.Logging;

namespace Jalbebex.Common.DeviceIntergration.KeyCard
{
    /// <summary>
    /// Адаптер с базовыми возможностями для работы с устройствами
    /// </summary>
    public abstract class BaseKeyCardDevice<T> : IKeyCardDevice
        where T : class, new()
    {
        /// <summary>
        /// Static in a generic class, so each closed type T gets its own logger field.
        /// </summary>
        protected static readonly ILog Log = LogManager.GetLogger<BaseKeyCardDevice<T>>();
        
        public T DeviceSettings{ get; private set; }

        public abstract KeyCardReadInfo ReadCard();

        public abstract void WriteCard(KeyCardInfo cardInfo, string userName, CardCreationMode mode);
        
        public virtual void Initialize(string configuration)
        {
            var serializer = new XmlSerializer(typeof(T));

            // Malformed XML is not caught here, so the serializer's exception reaches the caller.
            if (!string.IsNullOrEmpty(configuration))
            {
                Log.Info("Initializing device with settings:\n" + configuration);
                using (StringReader reader = new StringReader(configuration))
                {
                    DeviceSettings = (T) serializer.Deserialize(reader);
                }
            }
            
            // Also reached when the configuration is empty. A second call with empty configuration
            // keeps the settings from the first call, because DeviceSettings is then no longer
            // null.
            if (DeviceSettings == null)
            {
                DeviceSettings = GetDefaultSettings();
                Log.Info("Device initialized with default settings");
                try
                {
                    // The example file goes next to the loaded assembly. Any failure to write it
                    // is only logged, so initialization still succeeds with the defaults.
                    var path = Path.Combine(Path.GetDirectoryName(GetType().Assembly.Location), "Settings.Example.xml");
                    using (var stream = new StreamWriter(path))
                    {
                        serializer.Serialize(stream, DeviceSettings);
                    }
                }
                catch (Exception ex)
                {
                    Log.Error("Error serializing settings example", ex);
                }
            }
        }

        public virtual T GetDefaultSettings()
        {
            return new T();
        }
    }
}
