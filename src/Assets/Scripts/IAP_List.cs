/*
 * Builds one child button per configured item at startup from the button prefab. Currency entries
 * show a store price fetched by item id from the IAPController found through the SDKS tag. Other
 * entries show the player's powerup level and lock state.
 */
using UnityEngine;

public class IAP_List : MonoBehaviour {
	
	public item[] items;									// an array of inventory Items
	public GameObject itemButtonPrefab;						// The PreFab for the button that we use to display each item
	public bool isCurrencyMenu = false;
	
	public UIScrollView scrollView;
	
	private IAPController iapController;
	// Use this for initialization
	void Start() {
		iapController = GameObject.FindGameObjectWithTag(Tags.SDKS).GetComponent<IAPController>();
		GetComponent<UIGrid>().Reposition();
		foreach(item i in items){
			 GameObject newButton = NGUITools.AddChild(gameObject, itemButtonPrefab);
	 
			if(isCurrencyMenu){
				string price = iapController.GetMarketPrice(i.itemId);
				newButton.GetComponent<IAPControlItem>().setCurrency(i.name, i.quantity, price, i.avatar, i.itemId);
			}else{
				// Non-currency item ids must be numeric strings, because int.Parse throws on
				// anything else.
				Powerup.PowerupType powerup = (Powerup.PowerupType)int.Parse(i.itemId);
				// Ids at or past Count show the powerup chance level instead and are never shown
				// as locked.
				if(powerup < Powerup.PowerupType.Count){
					bool locked = !PlayerData.PowerupUnlocked(powerup);
					int lvl = PlayerData.GetPowerupLevel(powerup);
					newButton.GetComponent<IAPControlItem>().setItems(i.avatar, lvl, i.itemId, locked);
				}else{
					int lvl = PlayerData.GetPowerupChanceLevel();
					newButton.GetComponent<IAPControlItem>().setItems(i.avatar, lvl,i.itemId, false);
				}
			}
		}
		// Runs again after the loop so the grid lays out the newly added buttons.
		GetComponent<UIGrid>().Reposition();
	}
	
	private void Update() {}
}
