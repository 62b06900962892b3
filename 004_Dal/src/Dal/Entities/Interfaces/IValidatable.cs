/*
 * Lets an entity report whether its own values are acceptable.
 */
namespace Dal.Entities.Interfaces
{
    public interface IValidatable
    {
        bool IsValid();
    }
}
