/*
 * Declares a shop storage singleton with no state and an empty constructor.
 */
namespace Creatures
{
	public class StorageShop : GSingleton<StorageShop>
	{
		public StorageShop()
		{
		}
	}
}
