/*
 * Holds, in one shared instance, the game names assigned at login.
 */
namespace Aptitude {
	public class GameController {

		public static readonly GameController Instance = new GameController();

		public string[] assignedGames = new string[0];
	}
}
