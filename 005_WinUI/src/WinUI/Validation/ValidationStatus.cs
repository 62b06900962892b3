/*
 * Ok is listed first, so an unassigned status defaults to Ok.
 */
namespace WinUI.Validation
{
    public enum ValidationStatus
    {
        Ok,
        Warning,
        NullValue,
        Error
    }
}
