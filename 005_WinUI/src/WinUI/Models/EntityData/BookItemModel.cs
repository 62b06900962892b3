/*
 * Book item model with a Name; Empty builds a new blank instance on every call.
 */
namespace WinUI.Models.EntityData
{
    public sealed class BookItemModel : ModelBase
    {
        public static BookItemModel Empty
        {
            get { return new BookItemModel(); }
        }

        public string Name { get; set; }
    }
}
