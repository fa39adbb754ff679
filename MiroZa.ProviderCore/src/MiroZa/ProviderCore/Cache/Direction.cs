/*
 * A two-valued direction, Up or Down, the same words IMigration uses for its methods.
 */
namespace MiroZa.ProviderCore.Cache
{
    public enum Direction
    {
        Up,
        Down
    }
}
