/*
 * Lists user roles with display names. Members take implicit values 0 to 3 in declaration order,
 * so reordering them changes what their numbers mean.
 */
using System.ComponentModel;

namespace Dal.Enums
{
    /// <summary>
    /// Исполнитель = 0; Менеджер = 1; Администратор = 2; SuperAdmin = 3
    /// </summary>
    public enum Role
    {
        [Description("Исполнитель")]
        Executor,
        [Description("Оператор")]
        Manager,
        [Description("Администратор")]
        Admin,
        [Description("Супер Администратор")]
        SuperAdmin
    }
}
