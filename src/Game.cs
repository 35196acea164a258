/// <summary>
/// Names the two game states; Game.Instance.GameState holds one, starting at Game.
/// </summary>
public enum E_GameState { Game, IngameMenu }

public class Game {
	public static Game Instance = new ();
	public E_GameState GameState;
}
