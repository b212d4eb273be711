/// <summary>
/// Tag strings for looking objects up with GameObject.FindGameObjectWithTag, as the camera, smoke
/// and cutscene code do with Player and HUD. Each value must equal the tag set on the wanted
/// objects for the lookup to find them.
/// </summary>
public class Tags {
	public const string Player = "Player";
	public const string MainCamera = "MainCamera";
	public const string AudioController = "AudioController";
	public const string PowerupMoon = "PowerupMoon";
	public const string HUD = "HUD";
	public const string SDKS = "SDKS";
	public const string ObjectController = "ObjectController";
	public const string ModuleController = "ModuleController";
	public const string Ground = "Ground";
	public const string Pickup = "Pickup";
	public const string Danger = "Danger";
	public const string DangerContinue = "DangerContinue";
	public const string Slowing = "Slowing";
	public const string Music = "Music";
	public const string EvilMusicNote = "EvilMusicNote";
	public const string ControlButton = "ControlButton";
	public const string Obstacle = "Obstacle";
	public const string MainMenuController = "MainMenuController";
	public const string Enemy = "Enemy";
	public const string Collapser = "Collapser";
	public const string CoinPool = "CoinPool";
}
