/*
 * Builds one campaign area from its XML node with its ordered goals, and tracks which goal is
 * current, whether its cutscenes were watched and an optional checkpoint. CampaignManager reads
 * and advances this state.
 */
using System.Xml;
using System.Collections.Generic;

public class Environment
{
	public int ID;
	public string IconName, GameScene, MinigameScene;
	public List<Goal> Goals = new List<Goal>();
	public bool IsComplete, WatchedCurrentCutscene, WatchedPreMiniCurrentCutscene, WatchedPostMiniCurrentCutscene;
	string nameKey;
	/// <summary>
	/// Index into Goals, not a goal ID; starts at 0.
	/// </summary>
	int current;
	checkpoint cPoint;

	public Environment(XmlNode node)
	{
		ID = int.Parse(CampaignManager.Attr(node, "ID"));
		nameKey = CampaignManager.Attr(node, "Name");
		IconName = CampaignManager.Attr(node, "Icon");
		GameScene = CampaignManager.Attr(node, "GameScene");
		MinigameScene = CampaignManager.Attr(node, "MinigameScene");
		foreach(XmlNode child in node.SelectNodes("Goal"))
			Goals.Add(new Goal(child, this));
	}

	public string Name { get { return Localization.Get(nameKey); } }
	public Goal CurrentGoal { get { return Goals[current]; } }
	public int IndexOfCurrentGoal() { return current; }
	public int NumberOfGoals() { return Goals.Count; }
	/// <summary>
	/// Counts finite goals only; CurrentGoalCompleted compares the next index with this count.
	/// </summary>
	public int NumberOfMissionGoals() { return Goals.FindAll(g => !g.IsInfinite).Count; }
	public bool HasInfiniteGoal() { return Goals.Exists(g => g.IsInfinite); }

	// a new goal starts with its cutscenes unseen
	public void SetCurrentGoal(int goalID)
	{
		// An unknown goal ID gives FindIndex -1, which Max turns into 0, so it falls back to the
		// first goal.
		current = System.Math.Max(0, Goals.FindIndex(g => g.ID == goalID));
		WatchedCurrentCutscene = WatchedPreMiniCurrentCutscene = WatchedPostMiniCurrentCutscene = false;
	}

	public bool hasCheckpoint { get { return cPoint != null; } }
	public checkpoint GetCheckpoint() { return cPoint; }
	public void SetCheckpoint(checkpoint c) { cPoint = c; }
	public void ClearCheckpoint() { cPoint = null; }
}
