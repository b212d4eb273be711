/*
 * Maps seven fixed item indexes to the matching level getters and setters on
 * MainMenuController.gameData. getIAPItemLvl only reads a level. increaseIAPItemLvl reads the
 * level, adds one, stores it and returns the stored value. Both return -1 for any index outside 0
 * to 6 and leave the saved data untouched.
 */
using UnityEngine;

public class IAP_item {
	
	//Item Indexes
	public const int coolShade = 0;
	public const int rage = 1;
	public const int headPhone = 2;
	public const int plantium = 3;
	public const int guitarRiff = 4;
	public const int guitarSpin = 5;
	public const int powerUp = 6;
	
	//Update levels based on index
	public static int getIAPItemLvl (int index)  {
		// Stays -1 when the index matches no constant, giving callers a value no real level lookup
		// produces here.
		int lvl = -1;
		switch (index)
		{
		case coolShade:
				lvl = MainMenuController.gameData.getCoolShadelvl();
				break;
			case rage:
				lvl = MainMenuController.gameData.getRagelvl();
				break;
			case headPhone:
				lvl = MainMenuController.gameData.getHeadPhonelvl();
				break;
			case plantium:
				lvl = MainMenuController.gameData.getPlantiumlvl();
				break;
			case guitarRiff:
				lvl = MainMenuController.gameData.getGuitarRifflvl();
				break;
			case guitarSpin:
				lvl = MainMenuController.gameData.getGuitarSpinlvl();
				break;
			case powerUp:
				lvl = MainMenuController.gameData.getPowerUplvl();
				break;
			default:
				lvl = -1;
				break;
		}
		return lvl;
	}
	//Update levels based on index
	public static int increaseIAPItemLvl (int index)  {
		int lvl = -1;
		switch (index)
		{
			case coolShade:
				lvl = MainMenuController.gameData.getCoolShadelvl();
				// The pre-increment makes the stored and the returned value both the new level: a
				// read of 2 stores 3 and returns 3.
				MainMenuController.gameData.setCoolShadelvl(++lvl);
				break;
			case rage:
				lvl = MainMenuController.gameData.getRagelvl();
				MainMenuController.gameData.setRagelvl(++lvl);
				break;
			case headPhone:
				lvl = MainMenuController.gameData.getHeadPhonelvl();
				MainMenuController.gameData.setHeadPhonelvl(++lvl);
				break;
			case plantium:
				lvl = MainMenuController.gameData.getPlantiumlvl();
				MainMenuController.gameData.setPlantiumlvl(++lvl);
				break;
			case guitarRiff:
				lvl = MainMenuController.gameData.getGuitarRifflvl();
				MainMenuController.gameData.setGuitarRifflvl(++lvl);
				break;
			case guitarSpin:
				lvl = MainMenuController.gameData.getGuitarSpinlvl();
				MainMenuController.gameData.setGuitarSpinlvl(++lvl);
				break;
			case powerUp:
				lvl = MainMenuController.gameData.getPowerUplvl();
				MainMenuController.gameData.setPowerUplvl(++lvl);
				break;
			// An unknown index writes nothing to the saved data.
			default:
				lvl = -1;
				break;
		}
		return lvl;
	}
}
