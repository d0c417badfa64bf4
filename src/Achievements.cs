/*
 * Reports an achievement to the social platform once the count it asks for is reached.
 */
using UnityEngine;

public static class Achievements {

	// type -> least count -> achievement id
	private static MultiKeyDictionary<int, int, string> achievements;

	private static void initAchievements() {
		if (achievements != null) {
			return;
		}
		achievements = new MultiKeyDictionary<int, int, string>();
		achievements[1].Add(1, "ACHIEVEMENT_ID_FIRST_LEVEL");		// levels completed
		achievements[1].Add(LoadSave.totalLevels, "ACHIEVEMENT_ID_ALL_LEVELS");
		achievements[2].Add(2, "ACHIEVEMENT_ID_COMBO_2");			// combo length
		achievements[2].Add(5, "ACHIEVEMENT_ID_COMBO_5");
		achievements[8].Add(1, "ACHIEVEMENT_ID_NEW_BALL");			// skin index
		achievements[10].Add(100000, "ACHIEVEMENT_ID_SCORE_100K");	// total score
		achievements[10].Add(1000000, "ACHIEVEMENT_ID_SCORE_1M");
		achievements[11].Add(300, "ACHIEVEMENT_ID_PATIENCE");		// seconds in a level
		achievements[12].Add(50, "ACHIEVEMENT_ID_STARS_50");		// stars collected
		achievements[12].Add(240, "ACHIEVEMENT_ID_STARS_ALL");
		achievements[13].Add(1, "ACHIEVEMENT_ID_ICE_BREAKER");		// ice broken in a level
		achievements[13].Add(5, "ACHIEVEMENT_ID_ICE_CRUSHER");
		achievements[14].Add(9, "ACHIEVEMENT_ID_NIGHT_BALL");		// skin index
		achievements[15].Add(5, "ACHIEVEMENT_ID_ALL_STARS_LEVEL");	// stars picked in a level
	}

	// The count is extra when the caller passes one, else value.
	public static void tryAchieve(int type, int value, int extra = -1) {
		initAchievements();
		int count = value;
		if (extra != -1) {
			count = extra;
		}
		foreach (var achievement in achievements[type]) {
			if (count >= achievement.Key) {
				Social.ReportProgress(achievement.Value, 100.0, (bool success) => { });
			}
		}
	}
}
