/*
 * Holds the campaign as a lazily built singleton. The first GetInstance call parses the Campaign
 * text resource into the tutorial, environments, stickers and songs, and makes the first
 * environment current. CurrentGoal reads through to the current environment's goal, so callers
 * pick the mode with SetTutorialGoal or SetCurrentEnvironment before asking for it.
 * CurrentGoalCompleted moves progress past that goal and saves PlayerData, while Reset rewinds
 * every environment to its first goal.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;

public class CampaignManager
{
	static CampaignManager instance;

	public List<Environment> Environments = new List<Environment>();
	List<Sticker> stickers = new List<Sticker>();
	List<Song> songs = new List<Song>();
	Environment tutorial;

	// the tutorial environment while in the tutorial
	public Environment CurrentEnvironment { get; private set; }
	public Goal CurrentGoal { get { return CurrentEnvironment.CurrentGoal; } }

	public static CampaignManager GetInstance()
	{
		if(instance == null)
			instance = new CampaignManager();
		return instance;
	}

	CampaignManager()
	{
		XmlDocument doc = new XmlDocument();
		// Throws if the resource is missing or not valid XML; as this runs in the constructor,
		// instance stays null and the next GetInstance call tries again.
		doc.LoadXml(((TextAsset)Resources.Load("Campaign", typeof(TextAsset))).text);
		XmlNode root = doc.DocumentElement;
		tutorial = new Environment(root.SelectSingleNode("Tutorial"));
		foreach(XmlNode node in root.SelectNodes("Environment"))
			Environments.Add(new Environment(node));
		foreach(XmlNode node in root.SelectNodes("Sticker"))
			stickers.Add(new Sticker(node));
		foreach(XmlNode node in root.SelectNodes("Song"))
			songs.Add(new Song(node));
		// Needs at least one Environment node, or this index throws.
		CurrentEnvironment = Environments[0];
	}

	public static string Attr(XmlNode node, string key)
	{
		// Gives null, not an empty string, for a missing attribute; Goal relies on that null for
		// its defaults and Has checks.
		XmlNode a = node.Attributes.GetNamedItem(key);
		return a == null ? null : a.Value;
	}

	public Environment GetEnvironmentByID(int id) { return Environments.Find(e => e.ID == id); }
	public Sticker GetStickerByID(string id) { return stickers.Find(s => s.ID == id); }
	public List<Song> GetSongs() { return songs; }
	public Song GetSong(string id) { return songs.Find(s => s.ID == id); }

	public void SetTutorialGoal() { CurrentEnvironment = tutorial; }
	public void SetCurrentEnvironment(int environmentID) { CurrentEnvironment = GetEnvironmentByID(environmentID); }

	public void CurrentGoalCompleted()
	{
		Goal goal = CurrentGoal;
		Environment env = goal.environment;
		if(goal.IsTutorial)
		{
			PlayerPrefs.SetInt("TUTORIAL", 1);
			PlayerPrefs.Save();
		}
		else if(!goal.IsInfinite && !env.IsComplete)
		{
			// Example with three mission goals then one infinite goal: finishing index 2 gives
			// next 3, which moves on to the infinite goal and, since 3 reaches the mission count,
			// marks the environment complete.
			int next = env.IndexOfCurrentGoal() + 1;
			// each mission goal done unlocks the next power-up
			PlayerData.CurrentPowerupUnlockLevel++;
			if(next < env.NumberOfGoals())
				env.SetCurrentGoal(env.Goals[next].ID);
			// the last mission goal done: the environment is complete and the next one opens
			if(next >= env.NumberOfMissionGoals())
			{
				env.IsComplete = true;
				// Only ever raises the unlocked environment level, never lowers it.
				if(PlayerData.CurrentEnvironmentLevel <= env.ID)
					PlayerData.CurrentEnvironmentLevel = env.ID + 1;
			}
			if(goal.StickerID != null)
				PlayerData.AddStickerToCollection(goal.StickerID);
		}
		PlayerData.Save();
	}

	public void Reset()
	{
		foreach(Environment env in Environments)
		{
			env.SetCurrentGoal(env.Goals[0].ID);
			env.IsComplete = false;
			env.ClearCheckpoint();
		}
	}

	// e.g. "_A1Level2", for event names
	public string GetLevelString()
	{
		Goal goal = CurrentGoal;
		if(goal.IsTutorial)
			return "_Tutorial";
		return "_A" + (goal.environment.ID + 1) + "Level" + (goal.environment.IndexOfCurrentGoal() + 1);
	}
}
