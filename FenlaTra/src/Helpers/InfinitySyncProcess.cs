/*
 * Declares an empty helper class with no fields, methods or behavior.
 */
namespace FenlaTra.Helpers
{
    public class InfinitySyncProcess
    {
    }
}
