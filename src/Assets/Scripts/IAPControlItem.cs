/*
 * Shop entry that shows either a currency pack or a power-up upgrade and acts on it when pressed.
 * setCurrency or setItems sets type, which LaunchScene uses to choose between an IAPController
 * purchase by iapID and upgradeItem. Update watches PopUp's refresh flag and, when the flag names
 * this item, redisplays the stored level and clears it. upgradeItem spends soft currency, raises
 * the level in PlayerData and shows the new level through displayLvl.
 */
using UnityEngine;

public class IAPControlItem : MonoBehaviour {

	//String Text Objects
	public UILabel lblName;
	public UILabel lblDesc;
	public UILabel lblPrice;
	public UISprite sprCurrency;
	
	//Image Objects
	public UI2DSprite sprAvatar;
	public UISprite sprItemBG;

	//Level indicator objects
	public UISprite lvl1;
	public UISprite lvl2;
	public UISprite lvl3;
	public UISprite lvl4;
	public UISprite lvl5;
	
	/// <summary>
	/// Stays -1 for currency packs; only setItems sets it.
	/// </summary>
	private int itemId = -1;
	private string iapID = "";
	private int curLevel = -1;
	private PopUp.popUpType type = PopUp.popUpType.IAP_item;
	private bool locked = false;
	private int quantity = 0;
	
	private IAPController iapController;
	void Start () {}
	
	// Update is called once per frame
	void Update () {
		// Only the entry whose itemId matches PopUp.item acts on the flag, and clearing it stops
		// repeats in later frames.
		if(PopUp.shouldIAPRefresh && itemId == PopUp.item){
			displayLvl(IAP_item.getIAPItemLvl(PopUp.item));
			PopUp.shouldIAPRefresh = false;
		}
	}
	
	public void setCurrency(string name, int _quantity, string price, Sprite avatar, string _itemId){
		iapController = GameObject.FindGameObjectWithTag(Tags.SDKS).GetComponent<IAPController>();
		type = PopUp.popUpType.IAP_currency;
		//Set Name
        lblName.text = name;

        //Set Quantity
        quantity = _quantity;
		
        //Set Description Of Pack
		lblDesc.text = string.Format(Localization.Get("RECORD_PACK_COINS"), quantity);

        //Set Price
        lblPrice.text = price;
		
        //Set Image
        sprAvatar.sprite2D = avatar;
		
        //Set ID
        iapID = _itemId;
	}
	
	/// <summary>
	/// _itemId must parse as an int, or int.Parse throws. Locked entries show the name and the
	/// LOCKED text, with the button's default colour set to its disabled colour, and no level or
	/// price.
	/// </summary>
	public void setItems(Sprite avatar, int curLvl, string _itemId, bool _locked){
		locked = _locked;
		type = PopUp.popUpType.IAP_item;
		
		//Set Image
		sprAvatar.sprite2D = avatar;

		//Set ID
		itemId = int.Parse(_itemId);

		if(locked){
			string name = Localization.Get("POWERUP_NAME_"+itemId);
			lblName.text = string.Format(Localization.Get("POWERUP_LEVEL"), name, curLvl+1);
			
			sprItemBG.gameObject.GetComponent<UIButton>().defaultColor = sprItemBG.gameObject.GetComponent<UIButton>().disabledColor;
			lblDesc.text = Localization.Get("LOCKED");
		}else{
			displayLvl(curLvl);	
			sprItemBG.gameObject.GetComponent<UIButton>().isEnabled = true;
		}
	}

	private void displayLvl(int lvl){
		curLevel = lvl;
		//Set Name
		string name = Localization.Get("POWERUP_NAME_"+itemId);
		lblName.text = string.Format(Localization.Get("POWERUP_LEVEL"), name, curLevel+1);
		
		// Keys use itemId and the one-based level; for example, itemId 2 at level 0 gives
		// POWERUP_DESC_2_LEVEL_1.
		string desc = string.Format("POWERUP_DESC_{0}_LEVEL_{1}",itemId, curLevel+1);
		lblDesc.text = Localization.Get(desc);
		
		//Set Price
		if(curLevel < Powerup.MaxPowerupLevel){
			if(itemId == IAP_item.powerUp){
				lblPrice.text = TuningData.PowerupChancePrices[curLevel].ToString();
			}else{
				lblPrice.text = TuningData.PowerupLevelPrices[curLevel].ToString();
			}
		}else{
			lblPrice.text = "MAX";
		}
		
		lvl5.gameObject.SetActive(false);
		lvl4.gameObject.SetActive(false);
		lvl3.gameObject.SetActive(false);
		lvl2.gameObject.SetActive(false);
		lvl1.gameObject.SetActive(false);
	}
	
	// Upgrade the item or buy the currency pack
	public void LaunchScene(){
		if(type == PopUp.popUpType.IAP_item){
			upgradeItem();
		}else{
			GameObject.FindGameObjectWithTag(Tags.SDKS).GetComponent<IAPController>().PurchaseIAP(iapID);
		}
	}
	
	public void upgradeItem(){
		// Does nothing at max level or on a locked entry.
		if(curLevel >= Powerup.MaxPowerupLevel || locked){
			return;
		}
		
		int price = 0;
		bool chance = false;
		Powerup.PowerupType type = (Powerup.PowerupType)itemId;
		// Ids below Count are treated as power-ups that use level prices; other ids use chance
		// prices and the chance level.
		if(type < Powerup.PowerupType.Count){
			price = TuningData.PowerupLevelPrices[curLevel];
		}else{
			price = TuningData.PowerupChancePrices[curLevel];
			chance = true;
		}
		
		// With too little soft currency, the insufficient-funds popup is shown and nothing is
		// spent.
		if(PlayerData.SoftCurrency >= price){
		//Level Up Item /////////////////////////////////////
			PlayerData.SpendSoftCurrency(price);
			if(!chance){
				PlayerData.IncrementPowerupLevel(type);
			}else{
				PlayerData.IncrementPowerupChanceLevel();
			}
			// Keeps the local level in step with PlayerData; the tracked event name uses the new
			// level.
			curLevel++;
			displayLvl(curLevel);
			
			string powerupName = Localization.Get("POWERUP_NAME_"+itemId);
			string level = curLevel.ToString();
			SDKS.TrackEvent("PurchaseComplete_"+powerupName+"lvl"+level);
		}else{
			PopUp.setPopUp(PopUp.popUpType.InsufficientFunds);
		}
	}
}
