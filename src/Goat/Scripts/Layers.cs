/// <summary>
/// Unity layer numbers used by the game's objects.
/// </summary>
public class Layers {
	public const int Default = 0;
	public const int RegularGoat = 8;
	public const int DeadGoat = 9;
	public const int Coin = 10;
}
