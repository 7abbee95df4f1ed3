/*
 * White, listed first, is value 0 and the default.
 */
namespace CalmeTor.Data.Enumeradores
{
    public enum BackGround
    {
        White,
        Red
    }
}
