public enum E_GameState { Game, IngameMenu }

public class Game {
	public static Game Instance = new Game ();
	public E_GameState GameState;
}
