/*
 * The balls (skins) of the skin menu: their stars of mass, turn waiting and hit power, what
 * each star adds, their prices in stars and their abilities.
 */
using UnityEngine;

public static class GameData {

	public static float skinDefaultMass = 5f;

	// Stars (0-3) of mass, turn waiting and hit power for the 10 balls and the
	// "more balls soon" placeholder.
	public static int[,] skinStarsData = new int[11, 3] {
		{ 1, 1, 1 },	// 0 Classical
		{ 1, 2, 1 },	// 1 Serenity
		{ 2, 1, 1 },	// 2 Green Valley
		{ 1, 1, 2 },	// 3 Wasp
		{ 2, 2, 1 },	// 4 Sunshine
		{ 1, 2, 2 },	// 5 Tulip
		{ 2, 1, 2 },	// 6 Rage
		{ 2, 2, 2 },	// 7 Clear Sky
		{ 3, 2, 2 },	// 8 Magic
		{ 2, 3, 3 },	// 9 Night, maximal power
		{ 0, 0, 0 }		// 10 placeholder
	};

	// What 0, 1, 2 or 3 stars add: to the ball's mass, to the speed under which it may be
	// tapped again, and to the hit impulse.
	public static float[,] skinStarsMassBonusData = new float[1, 4] { { 0f, 1f, 2f, 3f } };
	public static float[,] skinStarsSpeedstartBonusData = new float[1, 4] { { 0f, 0.5f, 1f, 1.5f } };
	public static float[,] skinStarsPowerBonusData = new float[1, 4] { { 0f, 5f, 10f, 15f } };

	// Stars collected to unlock a ball, and the fewer stars with which a video ad unlocks it.
	public static int[] skinUnlockPrice = new int[11] { 0, 10, 20, 35, 50, 70, 90, 115, 140, 180, 0 };
	public static int[] skinUnlockPriceDiscount = new int[11] { 0, 6, 14, 25, 36, 50, 64, 82, 100, 128, 0 };

	// Ball i has ability i (see Local's skin_N_desc).
	public static int getSkinAbility(int skinIndex) {
		return skinIndex;
	}
}
