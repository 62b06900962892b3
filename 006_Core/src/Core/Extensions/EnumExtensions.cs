using System;
using System.ComponentModel;
using System.Linq;

namespace Core.Extensions
{
    public static class EnumExtensions
    {
        /// <summary>
        /// Описание значения перечисления из атрибута [Description], иначе его имя.
        /// </summary>
        public static string GetDescription(this Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            var attribute = field?.GetCustomAttributes(typeof(DescriptionAttribute), false)
                .Cast<DescriptionAttribute>()
                .FirstOrDefault();

            return attribute?.Description ?? value.ToString();
        }
    }
}
