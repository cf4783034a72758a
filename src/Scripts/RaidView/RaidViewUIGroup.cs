/*
 * Shared base for raid groups: its initialization caches the guild raid view from ContentsViewBase
 * for subclasses.
 */
namespace Creatures
{
	public class RaidViewUIGroup : UIBaseObject
	{
		protected RaidView _raidview;

		public override void OnInit()
		{
			if (_isInitialize)
				return;

			base.OnInit();

			_raidview = (RaidView)ContentsViewBase.GetView(ViewNo.GuildRaidView);
		}

	}
}
