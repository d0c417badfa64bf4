/*
 * The items a ball can pick up, indexed by ItemObject.itemDataIndex, and what picking one up
 * does: a star scores (with combos), a shield, mass or power item starts its bonus counter.
 */
using UnityEngine;
using UnityEngine.UI;

public static class Items {

	private static ItemInfo[] items;

	public static void initItems() {
		if (items != null) {
			return;
		}
		// ap1: the seconds of a bonus
		items = new ItemInfo[] {
			new ItemInfo("star", "Star", true, 0f, "star", "", "", ""),
			new ItemInfo("shield", "Shield", true, 0f, "shield", "5", "", ""),
			new ItemInfo("mass", "Mass", true, 0f, "mass", "10", "", ""),
			new ItemInfo("power", "Power", true, 0f, "power", "10", "", "")
		};
	}

	public static void executePickUp(ItemObject io, Vector3 pos) {
		initItems();
		ItemInfo item = items[io.itemDataIndex];
		switch (item.actionId) {
		case "star":
			pickUpStar(pos);
			break;
		case "shield":
			LevelMain.thisRef.playerShieldCounter = bonusSeconds(item);
			showItemButton(1);
			break;
		case "mass":
			LevelMain.thisRef.playerMassCounter = bonusSeconds(item);
			showItemButton(2);
			break;
		case "power":
			LevelMain.thisRef.playerPowerCounter = bonusSeconds(item);
			showItemButton(3);
			break;
		}
	}

	private static void pickUpStar(Vector3 pos) {
		LevelMain.starsCountPickedUp++;
		int addScore = LevelMain.scoreStar;
		LevelMain.score += addScore;
		LevelMain.comboStarTimer = 3;
		if (GameData.getSkinAbility(LevelMain.skinIndex) == 5) {
			LevelMain.comboStarTimer = 4;
		}
		LevelMain.comboStarCounter++;
		if (LevelMain.comboStarCounter >= 2) {
			int extraScore = LevelMain.scoreStarCombo * LevelMain.comboStarCounter;
			LevelMain.score += extraScore;
			LevelMain.showScorePickInfo(addScore + extraScore, pos, true, LevelMain.comboStarCounter, string.Empty, 0);
			Achievements.tryAchieve(2, LevelMain.comboStarCounter);
		} else {
			LevelMain.showScorePickInfo(addScore, pos, false, 1, string.Empty, 0);
		}
		LevelMain.updateScoreGUI();
	}

	// Skin ability 4: power ups last longer.
	private static float bonusSeconds(ItemInfo item) {
		float seconds = float.Parse(item.ap1);
		if (GameData.getSkinAbility(LevelMain.skinIndex) == 4) {
			seconds *= 1.5f;
		}
		return seconds;
	}

	private static void showItemButton(int n) {
		InventoryManager inv = LevelMain.thisRef.GetComponent<InventoryManager>();
		Button btn;
		if (n == 1) {
			btn = inv.itemBtn1;
		} else if (n == 2) {
			btn = inv.itemBtn2;
		} else {
			btn = inv.itemBtn3;
		}
		btn.gameObject.SetActive(true);
	}
}
