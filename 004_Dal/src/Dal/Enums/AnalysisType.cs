/*
 * Lists analysis kinds, with display names in Description attributes. Numbers are explicit where
 * they skip: Gistoni is 5 and Uretrit is 11, so 4 and 10 have no member. Changing any number
 * changes how stored values read.
 */
using System.ComponentModel;

namespace Dal.Enums
{
    /// <summary>
    /// Вид анализа
    /// </summary>
    public enum AnalysisType
    {
        [Description("Спермограмма")]
        Spermogramma = 0,
        [Description("MAR")]
        Mar,
        [Description("ROS")]
        Ros,
        [Description("Биохимия")]
        Bio,
        [Description("Гистоны")]
        Gistoni = 5,
        [Description("Днк Фрагментация")]
        Dnk,
        [Description("Акрозин")]
        Akro,
        [Description("Лейкоскрин")]
        Leiko,
        [Description("Секрет простаты")]
        Secret,
        [Description("Уретрит")]
        Uretrit = 11,
        [Description("Пробная отмывка")]
        ProbnayaOtmivka = 12
    }
}
