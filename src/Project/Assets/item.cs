/*
 * Serializable description of an item for sale, including how many it grants.
 */
using UnityEngine;

[System.Serializable]
public class item
{
	public string name;
	public string price;
	public int quantity;
	public Sprite avatar;
	public string desc;
	public string itemId;
}//END CLASS
