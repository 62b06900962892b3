/*
 * Three change states, implicitly numbered Added 0, Modified 1 and Deleted 2.
 */
namespace Dal.Enums
{
    public enum EntityStateOwn
    {
        Added,
        Modified,
        Deleted
    }
}
