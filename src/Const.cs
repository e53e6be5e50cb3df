/// <summary>
/// Static values shared across scripts; Main.Start resets them each time it runs.
/// </summary>
public class Const{

	public static int score;
	public static int currentPeople;
	public static float speedDoor;
}
