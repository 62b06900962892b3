/*
 * Pairs an identifier of any type with a display name.
 */
namespace WinUI.ViewModel.Common
{
    public sealed class ComboBoxDataViewModel<T>
    {
        public T Id { get; set; }
        public string Name { get; set; }
    }
}
