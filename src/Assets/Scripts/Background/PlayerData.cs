/*
 * Keeps player progress in static state (soft currency, environment and powerup unlock levels,
 * per-powerup upgrade levels, a powerup chance level and owned stickers) and persists it as XML
 * under Application.persistentDataPath, while sound, swipe and tutorial flags live in PlayerPrefs.
 * Load must run before the rest: it seeds PlayerPrefs defaults, builds powerupLevels and
 * ownedStickers, then reads the file or calls Reset for a new player. Each mutator calls Save,
 * which rewrites the whole file. Outside the editor the currency balance comes from IAPController,
 * and per-environment progress is read into and written from CampaignManager's environments.
 */
using UnityEngine;
using System.Xml;
using System.IO;
using System.Collections.Generic;

public class PlayerData
{
	/// <summary>
	/// Codes that IsXperia matches case-insensitively against SystemInfo.deviceModel; a match adds
	/// 2500 to Reset's starting currency.
	/// </summary>
	private static string[] xperiaModels =
	{
		"SO-04E" , "IS12S" , "SO-03D", "SOI12", "LT26w", 
		"SO-01E", "C2305", "S39h", "C150", "C160", 
		"D200",	"D210", "D2114", "ST27a", "ST27i", 
		"SO-04D",	"LT28", "ST26", "C2104", "C2105",
		"C1904", "C1905", "C2004", "C2005", "ST23", 
		"LT22", "SO-02D" , "LT26", "MT27", "C5302", "C5303", 
		"C5306", "M35", "SO-05D", "LT30", "SGPT12", "SGP311", 
		"SGP312", "SGP321", "ST21", "LT29", "D5303", "D5306",
		"XM50", "D5322", "ST25", "SOL22", "LT25", "SOL21", 
		"C6602", "C6603", "C6606", "SO-02", "C6802", "C6806", 
		"C6833", "C6943", "XL39", "C6502", "C6503", "C6506",
		"C5502", "C5503", "C6902", "C6903", "C6906", "C6943", 
		"L39", "SO-01F", "D5503", "M51", "SO-02", "C6916"
	};

	/// <summary>
	/// Appended directly to Application.persistentDataPath, so the leading slash supplies the path
	/// separator.
	/// </summary>
	private const string filename = "/playerData.xml";

	/// <summary>
	/// Read-only from outside; the field changes only through the Add, Spend and Update methods,
	/// Reset and Load.
	/// </summary>
	public static 	int 	SoftCurrency { get {return softCurrency;} }
	public static 	int 	CurrentEnvironmentLevel { get; set; }
	public static 	int 	CurrentPowerupUnlockLevel { get; set; }

	/// <summary>
	/// Indexed by the integer value of Powerup.PowerupType and sized to PowerupType.Count by Load
	/// and Reset; it stays null until one of them runs, and Save checks for that null.
	/// </summary>
	private static List<int>		powerupLevels;		
	private static int				powerupChanceLevel;
	/// <summary>
	/// Save writes one Sticker node per entry, so duplicates in this list are saved as duplicates.
	/// </summary>
	public static List<Sticker>		ownedStickers;

	private static int				softCurrency;

	/// <summary>
	/// Unlocks are cumulative: every ID up to and including CurrentEnvironmentLevel counts, e.g.
	/// level 2 unlocks IDs 0, 1 and 2.
	/// </summary>
	public static bool EnvironmentUnlocked(int environmentID)
	{
		if(environmentID <= CurrentEnvironmentLevel)
			return true;
		else
			return false;
	}

	/// <summary>
	/// Uses the same cumulative rule on the enum's integer value; Load and Reset keep the level at
	/// 1 or more.
	/// </summary>
	public static bool PowerupUnlocked(Powerup.PowerupType pType)
	{
		if((int)pType <= CurrentPowerupUnlockLevel)
		return true;
		else
		return false;
	}

	/// <summary>
	/// In the editor the balance is local and persisted in the XML; on device IAPController holds
	/// it, and the field is reloaded from its balance rather than summed locally.
	/// </summary>
	public static void AddSoftCurrency(int amount)
	{
		if(Application.isEditor)
		{
			softCurrency += amount;
			Save();
		}
		else
		{
			IAPController.AddCurrency(amount);
			softCurrency = IAPController.GetCurrencyBalance();
		}
	}

	/// <summary>
	/// Refreshes only on device; in the editor the local field is the only balance.
	/// </summary>
	public static void UpdateSoftCurrency()
	{
		if(Application.isEditor)
		{

		}
		else
		{
			softCurrency = IAPController.GetCurrencyBalance();
		}
	}

	public static void AddHardCurrency(int amount)
	{

	}

	public static void SpendHardCurrency(int amount)
	{

	}

	/// <summary>
	/// Clamps the amount to the balance so it cannot go below zero, e.g. spending 900 with 750
	/// spends 750 and leaves 0; callers are not told when the clamp applies.
	/// </summary>
	public static void SpendSoftCurrency(int amount)
	{
		if(Application.isEditor)
		{
			if(amount > softCurrency)
			amount = softCurrency;

			softCurrency -= amount;
			Save();
		}
		else
		{
			if(amount > softCurrency)
				amount = softCurrency;
			
			IAPController.SpendCurrency(amount);
			softCurrency = IAPController.GetCurrencyBalance();
		}
	}

	/// <summary>
	/// Throws if powerupLevels has not been built by Load or Reset, or for a value outside 0 to
	/// Count-1.
	/// </summary>
	public static int GetPowerupLevel(Powerup.PowerupType powerupType)
	{
		return powerupLevels[(int)powerupType];
	}

	/// <summary>
	/// Persists immediately through Save, as every setter and incrementer here does.
	/// </summary>
	public static void SetPowerupLevel(Powerup.PowerupType powerupType, int level)
	{
		powerupLevels[(int)powerupType] = level;
		Save();
	}

	public static void IncrementPowerupLevel(Powerup.PowerupType powerupType)
	{
		powerupLevels[(int)powerupType] = powerupLevels[(int)powerupType] + 1;
		Save();
	}

	public static int GetPowerupChanceLevel()
	{
		return powerupChanceLevel;
	}

	public static void SetPowerupChanceLevel(int level)
	{
		powerupChanceLevel = level;
		Save();
	}

	public static void IncrementPowerupChanceLevel()
	{
		powerupChanceLevel++;
		Save();
	}

	/// <summary>
	/// IDs that CampaignManager does not know are ignored and nothing is saved; nothing stops the
	/// same sticker from being added twice.
	/// </summary>
	public static void AddStickerToCollection(string ID)
	{
		Sticker sticker = CampaignManager.GetInstance().GetStickerByID(ID);
		if(sticker != null)
		{
			ownedStickers.Add(sticker);
			Save ();
		}
	}

	/// <summary>
	/// Order matters: powerupLevels and ownedStickers must exist before AddStickerToCollection
	/// calls Save, and the campaign is reset before the currency grants so their saves write the
	/// reset environments.
	/// </summary>
	public static void Reset()
	{
		CurrentEnvironmentLevel = 0;
		CurrentPowerupUnlockLevel = 1;
		powerupChanceLevel = 0;

		softCurrency = 0;

		powerupLevels = new List<int>();
		for(int i = 0; i < (int)Powerup.PowerupType.Count; i++)
		{
			powerupLevels.Add(0);
			Debug.Log ("added powerup level"+i);
		}

		ownedStickers = new List<Sticker>();
		AddStickerToCollection("Elwood");
		AddStickerToCollection("Cluck");

		CampaignManager.GetInstance().Reset();

		// In the editor this starts from the zeroed local balance; on device it adds to whatever
		// balance IAPController already holds.
		AddSoftCurrency(750);

		if(IsXperia())
		AddSoftCurrency(2500);

		Save ();
	}

	/// <summary>
	/// Lower-cases both strings and tests containment, so any device model containing a listed code
	/// matches; returns at the first hit.
	/// </summary>
	public static bool IsXperia()
	{
		foreach(string model in xperiaModels)
		{
			if(SystemInfo.deviceModel.ToLower().Contains(model.ToLower()))
			{
				Debug.Log ("@@@@@@@@@XPERIA@@@@@@@@@@@@@@@@@@@");
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Only AddSoftCurrency's editor path calls Save here; on device the raised unlock levels reach
	/// the file only at a later Save.
	/// </summary>
	public static void Cheat()
	{
		CurrentEnvironmentLevel = 3;
		CurrentPowerupUnlockLevel = 7;
	AddSoftCurrency(10000);
	}

	public static void Load()
	{
		string path = Application.persistentDataPath + filename;

		// Each default is written only when its key is missing, so choices the player already made
		// survive: sound, music and voice default on, swipe and the tutorial flags off.
		if(!PlayerPrefs.HasKey("SFX"))
		PlayerPrefs.SetInt("SFX",1);

		if(!PlayerPrefs.HasKey("MUSIC"))
		PlayerPrefs.SetInt("MUSIC",1);

		if(!PlayerPrefs.HasKey("VOICE"))
		PlayerPrefs.SetInt("VOICE",1);
		
		if(!PlayerPrefs.HasKey("SWIPE"))
			PlayerPrefs.SetInt("SWIPE",0);

		if(!PlayerPrefs.HasKey("POWERUP_TUTORIAL"))
			PlayerPrefs.SetInt("POWERUP_TUTORIAL",0);
		
		if(!PlayerPrefs.HasKey("CHECKPOINT_TUTORIAL"))
		PlayerPrefs.SetInt("CHECKPOINT_TUTORIAL",0);
		
		if(!PlayerPrefs.HasKey("REDNOTE_TUTORIAL"))
		PlayerPrefs.SetInt("REDNOTE_TUTORIAL",0);
		
		if(!PlayerPrefs.HasKey("YELLOWNOTE_TUTORIAL"))
		PlayerPrefs.SetInt("YELLOWNOTE_TUTORIAL",0);
		
		PlayerPrefs.Save();

		if(!Application.isEditor)
			softCurrency = IAPController.GetCurrencyBalance();

		// These defaults are set before the file is read, so attributes missing from the file keep
		// them.
		CurrentEnvironmentLevel = 0;
		CurrentPowerupUnlockLevel = 1;

		powerupLevels = new List<int>();
		for(int i = 0; i < (int)Powerup.PowerupType.Count; i++)
		{
			powerupLevels.Add(0);
			Debug.Log ("added powerup level"+i);
		}

		ownedStickers = new List<Sticker>();
		
		if(File.Exists(path))
		{
			Debug.Log ("SAVE FILE FOUND");
			XmlDocument doc = new XmlDocument();
			doc.Load(path);	// Load the document's XML content from the file	
			// Expects the first node to be the SaveData element that Save writes; all progress is
			// read from its attributes and children.
			XmlNode node = doc.FirstChild;	// Get the first xml node
			
			int i;
			
			if(node.Attributes.GetNamedItem("EnvironmentUnlockLevel") != null)
			{
				CurrentEnvironmentLevel = int.Parse( node.Attributes.GetNamedItem("EnvironmentUnlockLevel").Value);
			}
			
			if(node.Attributes.GetNamedItem("PowerupUnlockLevel") != null)
			{
				CurrentPowerupUnlockLevel = int.Parse( node.Attributes.GetNamedItem("PowerupUnlockLevel").Value);
			}
			
			// The file's currency is used only in the editor; on device the IAPController balance
			// read above stands.
			if(Application.isEditor && node.Attributes.GetNamedItem("SoftCurrency") != null)
			{
				softCurrency = int.Parse( node.Attributes.GetNamedItem("SoftCurrency").Value);
			}
			
			for(i = 0; i < node.ChildNodes.Count; i++)
			{
				XmlNode childNode = node.ChildNodes[i];
				
				if(childNode.Name == "PowerupLevel")
				{
					int powerupID = int.Parse(childNode.Attributes.GetNamedItem("ID").Value);
					int level = int.Parse( childNode.Attributes.GetNamedItem("Level").Value);
					
					// Saved IDs beyond the current PowerupType.Count are skipped; a missing ID or
					// Level attribute throws.
					if(powerupID < powerupLevels.Count)
					{
						powerupLevels[powerupID] = level;
					}
				}
				else if(childNode.Name == "PowerupChanceLevel")
				{
					int level = int.Parse( childNode.Attributes.GetNamedItem("Level").Value);
					
					powerupChanceLevel = level;
				}
				else if(childNode.Name == "EnvironmentData")
				{
					int environmentID = int.Parse(childNode.Attributes.GetNamedItem("ID").Value);
					int currentGoalID = int.Parse( childNode.Attributes.GetNamedItem("CurrentGoalID").Value);
					
					// Environments whose ID the campaign no longer has are skipped with all their
					// attributes.
					Environment env = CampaignManager.GetInstance().GetEnvironmentByID(environmentID);
					if(env != null)
					{
						env.SetCurrentGoal(currentGoalID);
						
						// A checkpoint is restored only when the flag is true and the separate
						// saved-game file loads with a checkpoint whose scene equals this
						// environment's GameScene.
						if(childNode.Attributes.GetNamedItem("Checkpoint") != null && bool.Parse(childNode.Attributes.GetNamedItem("Checkpoint").Value))
						{
							saveData gameData = new saveData(Application.persistentDataPath + "/" + "GoatSavedGames.gd");
							if(gameData.load() && gameData.getCheckPoint() != null && gameData.getCheckPoint().checkPointScene == env.GameScene)
								env.SetCheckpoint(gameData.getCheckPoint());
						}
						
						if(childNode.Attributes.GetNamedItem("Complete") != null)
						{
							env.IsComplete = bool.Parse(childNode.Attributes.GetNamedItem("Complete").Value);
						}

						// Cutscene flags are read only on device; in the editor they keep the
						// values CampaignManager gives them.
						if(!Application.isEditor)
						{
							if(childNode.Attributes.GetNamedItem("WatchedCurrentCutscene") != null)
							{
								env.WatchedCurrentCutscene = bool.Parse(childNode.Attributes.GetNamedItem("WatchedCurrentCutscene").Value);
							}

							if(childNode.Attributes.GetNamedItem("WatchedPreMiniCurrentCutscene") != null)
							{
								env.WatchedPreMiniCurrentCutscene = bool.Parse(childNode.Attributes.GetNamedItem("WatchedPreMiniCurrentCutscene").Value);
							}

							if(childNode.Attributes.GetNamedItem("WatchedPostMiniCurrentCutscene") != null)
							{
								env.WatchedPostMiniCurrentCutscene = bool.Parse(childNode.Attributes.GetNamedItem("WatchedPostMiniCurrentCutscene").Value);
							}
						}
					}
					
				}
				else if(childNode.Name == "Sticker")
				{
					string ID = childNode.Attributes.GetNamedItem("ID").Value;
					
					Sticker sticker = CampaignManager.GetInstance().GetStickerByID(ID);
					if(sticker != null)
					{
						ownedStickers.Add(sticker);
					}
					
				}
			}
		}
		else
		{
			Debug.Log ("NEW PLAYER");
			Reset ();
		}
		
		// Raises a stored level of 0 or less back to 1, the same value Reset uses.
		if(CurrentPowerupUnlockLevel < 1)
			CurrentPowerupUnlockLevel = 1;

		if(Application.isEditor)
			Reset ();
	}

	public static void Save()
	{
		// A null list means neither Load nor Reset has run, so there is no state to write yet.
		if(powerupLevels == null)
		return;

		string path = Application.persistentDataPath + filename;
		
		XmlDocument doc = new XmlDocument();
		XmlElement topNode = doc.CreateElement("SaveData");
		
		topNode.SetAttribute("EnvironmentUnlockLevel",""+CurrentEnvironmentLevel);
		topNode.SetAttribute("PowerupUnlockLevel",""+CurrentPowerupUnlockLevel);

		// Mirrors Load: the currency attribute is written only in the editor, where no store
		// balance exists.
		if(Application.isEditor)
		topNode.SetAttribute("SoftCurrency",""+softCurrency);

		//save powerup levels
		for(int i = 0; i < powerupLevels.Count; i++)
		{
			XmlElement node = doc.CreateElement("PowerupLevel");
			node.SetAttribute("ID",""+i);
			node.SetAttribute("Level",""+powerupLevels[i]);
			
			topNode.AppendChild(node);
		}

		{
			XmlElement node = doc.CreateElement("PowerupChanceLevel");
			node.SetAttribute("Level",""+powerupChanceLevel);
			
			topNode.AppendChild(node);
		}

		List<Environment> environments = CampaignManager.GetInstance().Environments;
		for(int i = 0; i < environments.Count; i++)
		{
			XmlElement node = doc.CreateElement("EnvironmentData");
			node.SetAttribute("ID",""+environments[i].ID);
			// Requires each environment to have a CurrentGoal; a null goal throws here and the
			// file is not written.
			node.SetAttribute("CurrentGoalID",""+environments[i].CurrentGoal.ID);
			node.SetAttribute("Checkpoint",""+environments[i].hasCheckpoint);
			node.SetAttribute("Complete",""+environments[i].IsComplete);
			node.SetAttribute("WatchedCurrentCutscene",""+environments[i].WatchedCurrentCutscene);
			node.SetAttribute("WatchedPreMiniCurrentCutscene",""+environments[i].WatchedPreMiniCurrentCutscene);
			node.SetAttribute("WatchedPostMiniCurrentCutscene",""+environments[i].WatchedPostMiniCurrentCutscene);
			
			topNode.AppendChild(node);
		}
		
		foreach(Sticker sticker in ownedStickers)
		{
			XmlElement node = doc.CreateElement("Sticker");
			// Only the ID is stored; Load turns it back into a Sticker through CampaignManager.
			node.SetAttribute("ID",sticker.ID);
			
			topNode.AppendChild(node);
		}
		
		doc.AppendChild(topNode);
		doc.Save(path);
	}

	/// <summary>
	/// Stored value 1 means on; Load seeds the key, and GetInt returns 0 for a missing key.
	/// </summary>
	public static bool SwipeOn()
	{
		if(PlayerPrefs.GetInt("SWIPE") == 1)
			return true;
		else
			return false;
	}

	/// <summary>
	/// Flips between 0 and 1 and flushes PlayerPrefs at once, as the other toggles do.
	/// </summary>
	public static void ToggleSwipe()
	{
		if(PlayerPrefs.GetInt("SWIPE") == 1)
			PlayerPrefs.SetInt("SWIPE",0);
		else
			PlayerPrefs.SetInt("SWIPE",1);
		
		PlayerPrefs.Save();
	}

	public static bool SFXOn()
	{
		if(PlayerPrefs.GetInt("SFX") == 1)
		return true;
		else
		return false;
	}
	
	public static void ToggleSFX()
	{
		if(PlayerPrefs.GetInt("SFX") == 1)
		PlayerPrefs.SetInt("SFX",0);
		else
		PlayerPrefs.SetInt("SFX",1);
		
		PlayerPrefs.Save();
	}

	public static bool MusicOn()
	{
		if(PlayerPrefs.GetInt("MUSIC") == 1)
		return true;
		else
		return false;
	}
	
	public static void ToggleMusic()
	{
		if(PlayerPrefs.GetInt("MUSIC") == 1)
		{
			PlayerPrefs.SetInt("MUSIC",0);
			Debug.Log ("CHANGING MUSIC TO OFF");
		}
		else
		{
			PlayerPrefs.SetInt("MUSIC",1);
			Debug.Log ("CHANGING MUSIC TO ON");
		}
		
		PlayerPrefs.Save();
	}

	public static bool VoiceOn()
	{
		if(PlayerPrefs.GetInt("VOICE") == 1)
		return true;
		else
		return false;
	}
	
	public static void ToggleVoice()
	{
		if(PlayerPrefs.GetInt("VOICE") == 1)
		PlayerPrefs.SetInt("VOICE",0);
		else
		PlayerPrefs.SetInt("VOICE",1);
		
		PlayerPrefs.Save();
	}
}

/// <summary>
/// A sticker's display data, built from one XML node.
/// </summary>
public class Sticker
{
	public string	ID { get; set; }
	public string	Name { get; set; }
	public string	Description { get; set; }
	public string	ImageName { get; set; }

	/// <summary>
	/// Name and Description attributes are localization keys resolved through Localization.Get,
	/// while ImageName is kept as given; a missing ID, Name, Description or Image attribute throws.
	/// </summary>
	public Sticker(XmlNode node)
	{
		ID = node.Attributes.GetNamedItem("ID").Value;
		Name = Localization.Get (node.Attributes.GetNamedItem("Name").Value);
		Description = Localization.Get (node.Attributes.GetNamedItem("Description").Value);
		ImageName = node.Attributes.GetNamedItem("Image").Value;
	}
}
