/*
 * Parses one goal of an environment from its XML attributes: targets, sticker, cutscene and song
 * names, and optional comma-separated module lists. Absent attributes stay null, and the Has
 * checks and module filters rest on that null.
 */
using System.Xml;

public class Goal
{
	public int ID, ModuleCountTarget, MiniScoreTarget;
	public string Name, StickerID, PreGameCutscene, PreMinigameCutscene, PostMinigameCutscene, GameSongID, MinigameSongID;
	public bool IsInfinite;
	public Environment environment;
	string[] modules, miniModules;

	public Goal(XmlNode node, Environment env)
	{
		environment = env;
		ID = int.Parse(CampaignManager.Attr(node, "ID"));
		Name = CampaignManager.Attr(node, "Name");
		// Only the exact text true counts; any other value, or no attribute, gives false.
		IsInfinite = CampaignManager.Attr(node, "Infinite") == "true";
		// A missing count defaults to 0, but a present non-numeric value makes int.Parse throw.
		ModuleCountTarget = int.Parse(CampaignManager.Attr(node, "ModuleCount") ?? "0");
		MiniScoreTarget = int.Parse(CampaignManager.Attr(node, "MiniScore") ?? "0");
		StickerID = CampaignManager.Attr(node, "Sticker");
		PreGameCutscene = CampaignManager.Attr(node, "PreGameCutscene");
		PreMinigameCutscene = CampaignManager.Attr(node, "PreMinigameCutscene");
		PostMinigameCutscene = CampaignManager.Attr(node, "PostMinigameCutscene");
		GameSongID = CampaignManager.Attr(node, "Song");
		MinigameSongID = CampaignManager.Attr(node, "MinigameSong");
		modules = List(node, "Modules");
		miniModules = List(node, "MiniModules");
	}

	static string[] List(XmlNode node, string key)
	{
		string s = CampaignManager.Attr(node, key);
		// Split keeps spaces, so "A, B" gives "A" and " B", and " B" does not match B in
		// IsModuleSupported.
		return s == null ? null : s.Split(',');
	}

	/// <summary>
	/// Any environment with a negative ID counts as the tutorial.
	/// </summary>
	public bool IsTutorial { get { return environment.ID < 0; } }
	public bool HasPreGameCutscene { get { return PreGameCutscene != null; } }
	public bool HasPreMinigameCutscene { get { return PreMinigameCutscene != null; } }
	public bool HasPostMinigameCutscene { get { return PostMinigameCutscene != null; } }
	public bool HasSong() { return GameSongID != null; }
	public bool HasMinigameSong() { return MinigameSongID != null; }

	// a goal without a module list takes every module
	public bool IsModuleSupported(string name) { return modules == null || System.Array.IndexOf(modules, name) >= 0; }
	public bool IsMiniModuleSupported(string name) { return miniModules == null || System.Array.IndexOf(miniModules, name) >= 0; }
}
