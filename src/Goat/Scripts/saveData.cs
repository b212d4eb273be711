/*
 * Holds one saved game in memory and reads or writes it as an XML file at the path given to the
 * constructor. The root SavedGame element carries the score and one ItemN attribute per shop-item
 * level, indexed by IAP_item's constants. An optional Checkpoint child holds the scene, the
 * first-checkpoint flag, a position and one Module child per saved module. The score and vectors
 * go through the invariant culture both ways, so a file reads the same on any locale. load fills
 * the fields and save writes them all back.
 */
using UnityEngine;
using System.IO;
using System.Xml;
using System.Globalization;

// a saved game file: the checkpoint, the score and the shop item levels (IAP_item's indexes)
public class saveData {
	string path;
	checkpoint cPoint;
	float score;
	/// <summary>
	/// Seven slots, one per IAP_item index the accessors use. The length also sets how many ItemN
	/// attributes save writes and load requires.
	/// </summary>
	int[] levels = new int[7];

	public saveData(string path) {
		this.path = path;
	}

	public checkpoint getCheckPoint() { return cPoint; }
	public void setCheckPoint(checkpoint c) { cPoint = c; }
	public float getScore() { return score; }
	public void setScore(float s) { score = s; }

	public int getCoolShadelvl() { return levels[IAP_item.coolShade]; }
	public void setCoolShadelvl(int l) { levels[IAP_item.coolShade] = l; }
	public int getRagelvl() { return levels[IAP_item.rage]; }
	public void setRagelvl(int l) { levels[IAP_item.rage] = l; }
	public int getHeadPhonelvl() { return levels[IAP_item.headPhone]; }
	public void setHeadPhonelvl(int l) { levels[IAP_item.headPhone] = l; }
	public int getPlantiumlvl() { return levels[IAP_item.plantium]; }
	public void setPlantiumlvl(int l) { levels[IAP_item.plantium] = l; }
	public int getGuitarRifflvl() { return levels[IAP_item.guitarRiff]; }
	public void setGuitarRifflvl(int l) { levels[IAP_item.guitarRiff] = l; }
	public int getGuitarSpinlvl() { return levels[IAP_item.guitarSpin]; }
	public void setGuitarSpinlvl(int l) { levels[IAP_item.guitarSpin] = l; }
	public int getPowerUplvl() { return levels[IAP_item.powerUp]; }
	public void setPowerUplvl(int l) { levels[IAP_item.powerUp] = l; }

	public bool load() {
		// A missing file returns false and leaves every field as it was. A file missing any ItemN
		// attribute makes int.Parse throw, because GetAttribute then returns an empty string.
		if(!File.Exists(path))
			return false;
		XmlDocument doc = new XmlDocument();
		doc.Load(path);
		XmlElement top = doc.DocumentElement;
		score = ReadFloat(top, "Score");
		for(int i = 0; i < levels.Length; i++)
			levels[i] = int.Parse(top.GetAttribute("Item" + i));
		XmlElement c = (XmlElement)top.SelectSingleNode("Checkpoint");
		// Cleared first, so a file without a Checkpoint element drops any checkpoint held from
		// earlier.
		cPoint = null;
		if(c != null) {
			cPoint = new checkpoint();
			cPoint.checkPointScene = c.GetAttribute("Scene");
			cPoint.firstCheckpoint = bool.Parse(c.GetAttribute("First"));
			cPoint.position = ReadVector(c);
			foreach(XmlElement m in c.SelectNodes("Module"))
				cPoint.savedModules.Add(new SavedModulePosition(m.GetAttribute("Name"), ReadVector(m)));
		}
		return true;
	}

	public void save() {
		XmlDocument doc = new XmlDocument();
		XmlElement top = doc.CreateElement("SavedGame");
		top.SetAttribute("Score", score.ToString(CultureInfo.InvariantCulture));
		for(int i = 0; i < levels.Length; i++)
			top.SetAttribute("Item" + i, "" + levels[i]);
		if(cPoint != null) {
			// The checkpoint position is written as X, Y and Z attributes on the Checkpoint
			// element itself, which is why load calls ReadVector on that element.
			XmlElement c = Element(top, "Checkpoint", cPoint.position);
			c.SetAttribute("Scene", cPoint.checkPointScene);
			c.SetAttribute("First", "" + cPoint.firstCheckpoint);
			foreach(SavedModulePosition m in cPoint.savedModules)
				Element(c, "Module", m.GetPos()).SetAttribute("Name", m.getName());
		}
		doc.AppendChild(top);
		// Overwrites any existing file at path.
		doc.Save(path);
	}

	/// <summary>
	/// Adds a child named name under parent, storing v as invariant-culture X, Y and Z attributes.
	/// It returns the child so callers can add more attributes.
	/// </summary>
	static XmlElement Element(XmlElement parent, string name, Vector3 v) {
		XmlElement e = parent.OwnerDocument.CreateElement(name);
		e.SetAttribute("X", v.x.ToString(CultureInfo.InvariantCulture));
		e.SetAttribute("Y", v.y.ToString(CultureInfo.InvariantCulture));
		e.SetAttribute("Z", v.z.ToString(CultureInfo.InvariantCulture));
		parent.AppendChild(e);
		return e;
	}

	static float ReadFloat(XmlElement e, string key) {
		return float.Parse(e.GetAttribute(key), CultureInfo.InvariantCulture);
	}

	static Vector3 ReadVector(XmlElement e) {
		return new Vector3(ReadFloat(e, "X"), ReadFloat(e, "Y"), ReadFloat(e, "Z"));
	}
}
