/*
 * Declares a login singleton whose private constructor blocks outside construction.
 */
namespace Creatures
{
    public class LoginNetHandlder : NetSingleton<LoginNetHandlder_Clone>
    {
        private LoginNetHandlder()
        {
        }
    }
}
