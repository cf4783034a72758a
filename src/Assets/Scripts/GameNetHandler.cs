/*
 * Declares GameNetHandler, a NetSingleton subclass that outside code cannot construct.
 */
namespace Creatures
{
	public class GameNetHandler : NetSingleton<GameNetHandler_Clone> 
    {
		/// <summary>
		/// Private, so no code outside this class can call new.
		/// </summary>
		private GameNetHandler() { }
	}
}
