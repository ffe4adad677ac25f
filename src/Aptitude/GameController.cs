namespace Aptitude {
	public class GameController {

		public static readonly GameController Instance = new GameController();

		public string[] assginedGames = new string[0];
	}
}
