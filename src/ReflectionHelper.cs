/*
 * Returns the text of an enum value's DescriptionAttribute and falls back to the value's name.
 */
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace Jalbebex.Common.DeviceIntergration
{
    public static class ReflectionHelper
    {
        public static string GetEnumDescription<T>(T result)
        {
            var enumType = typeof(T);
            // ToString gives the member name for a defined value. An undefined number or a flags
            // combination such as "A, B" matches no field, so the plain text is returned instead.
            var fieldInfo = enumType.GetField(result.ToString());

            if (null == fieldInfo)
            {
                return result.ToString();
            }

            var descatt = fieldInfo.GetCustomAttributes(typeof(DescriptionAttribute), false) as DescriptionAttribute[];
            // With no attribute the sequence is empty, and FirstOrDefault yields null, which falls
            // back to the name.
            return descatt.Select(a => a.Description).FirstOrDefault() ?? result.ToString();
        }
    }
}
