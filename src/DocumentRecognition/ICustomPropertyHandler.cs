/*
 * Lets a handler accept a named property value as text, reporting by bool.
 */
namespace Jalbebex.Common.DeviceIntergration.DocumentRecognition
{
    public interface ICustomPropertyHandler
    {
        bool SetPropertyValue(string propertyName, string value);
    }
}
