using Xunit;

namespace Creatures.Tests
{
	// S1: Logo → Title, language choice, terms for KOR, patching off → login box
	public class StartTests
	{
		[Fact]
		public void KoreanFirstStartAgreesToTermsAndReachesTheLoginBox()
		{
			using (Game game = new Game("CREATURES_SERVICE_NATION", "KOR", "CREATURES_SUPPORT_LANGUAGES", "Korean"))
			{
				Assert.True(game.WaitFor("UI Root/TermsPopup"));
				Assert.Contains("2_Agree (disabled)", game.Show("UI Root/TermsPopup"));
				game.Do("click UI Root/TermsPopup/0_Service");
				game.Do("click UI Root/TermsPopup/1_Personal");
				game.Do("click UI Root/TermsPopup/2_Agree");
				Assert.True(game.WaitFor("UI Root/Popup_LoginBox/1_GuestLogin"));
				Assert.Null(UnityEngine.GameObject.Find("UI Root/TermsPopup"));
			}
		}
	}
}
