/*
 * Serializable description of a currency pack for sale, with price and sprite.
 */
using UnityEngine;

[System.Serializable]
public class currency
{
	public string name;
	public string price;
	public Sprite avatar;
	public string desc;
	public string itemId;
}//END CLASS
