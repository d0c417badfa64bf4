/*
 * Saves and loads the player's progress and settings through PlayerPrefs. A level's record is
 * kept under "lvl"+index (an arena's under "arena"+index) as its fields joined by one separator.
 */
using UnityEngine;

public static class LoadSave {

	public const int LVL_OPEN = 0;
	public const int LVL_PASSED = 0;
	public const int LVL_TIMER = 1;
	public const int LVL_PICKED = 2;
	public const int LVL_STARS_TOTAL = 3;
	public const int LVL_SCORE = 4;
	public const int TOTAL_LEVEL_SAVE_ITEMS = 5;
	private const char SEPARATOR = ';';
	private const int TOTAL_ARENAS = 6;

	public static int totalLevels = 48;
	public static int levelsPerPage = 6;
	public static int totalPages = 8;
	public static int currentPage = 0;

	public static string[][] levelsData = new string[totalLevels][];
	public static string[][] arenaData = new string[TOTAL_ARENAS][];

	// Time.realtimeSinceStartup of the last ad; it counts from the start of this run only, so
	// it is kept for the run, -1 while no ad was shown.
	public static float lastAdTime = -1f;

	public static string[] decodeLevelData(string data) {
		string[] fields = data.Split(SEPARATOR);
		string[] result = new string[TOTAL_LEVEL_SAVE_ITEMS];
		for (int i = 0; i < TOTAL_LEVEL_SAVE_ITEMS; i++) {
			if (i < fields.Length && fields[i] != string.Empty) {
				result[i] = fields[i];
			} else {
				result[i] = "0";
			}
		}
		return result;
	}

	private static string[] loadRecord(string key) {
		return decodeLevelData(PlayerPrefs.GetString(key, string.Empty));
	}

	private static int field(string key, int index) {
		return int.Parse(loadRecord(key)[index]);
	}

	public static void loadLevels(int page) {
		int from = page * levelsPerPage;
		for (int i = from; i < from + levelsPerPage && i < totalLevels; i++) {
			levelsData[i] = loadRecord("lvl" + i);
		}
		for (int i = 0; i < TOTAL_ARENAS; i++) {
			arenaData[i] = loadRecord("arena" + i);
		}
	}

	public static void updatePrefs() {
		for (int i = 0; i < levelsData.Length; i++) {
			if (levelsData[i] != null) {
				PlayerPrefs.SetString("lvl" + i, string.Join(SEPARATOR.ToString(), levelsData[i]));
			}
		}
		for (int i = 0; i < arenaData.Length; i++) {
			if (arenaData[i] != null) {
				PlayerPrefs.SetString("arena" + i, string.Join(SEPARATOR.ToString(), arenaData[i]));
			}
		}
		PlayerPrefs.Save();
	}

	public static int getPageByLevelNumber(int index) {
		int page = index / levelsPerPage;
		if (page > totalPages - 1) {
			page = totalPages - 1;
		}
		return page;
	}

	public static int getMaxLevelCompletedIndex() {
		for (int i = totalLevels - 1; i >= 0; i--) {
			if (loadRecord("lvl" + i)[LVL_OPEN] == "1") {
				return i;
			}
		}
		return -1;
	}

	public static int loadCollectedStars() {
		int sum = 0;
		for (int i = 0; i < totalLevels; i++) {
			sum += field("lvl" + i, LVL_PICKED);
		}
		return sum;
	}

	public static int loadTotalStars() {
		int sum = 0;
		for (int i = 0; i < totalLevels; i++) {
			int stars = field("lvl" + i, LVL_STARS_TOTAL);
			if (stars == 0) {
				sum += 5;
			} else {
				sum += stars;
			}
		}
		return sum;
	}

	public static int loadTotalScore() {
		int sum = 0;
		for (int i = 0; i < totalLevels; i++) {
			sum += field("lvl" + i, LVL_SCORE);
		}
		return sum;
	}

	// Finishing the last level of each block of eight (index 7, 15, ... 47) opens arena 0-5.
	public static int isUnblockArena(int levelIndex) {
		if (levelIndex % 8 == 7) {
			return levelIndex / 8;
		}
		return -1;
	}

	public static int loadLastOpenedArenaIndex() {
		return PlayerPrefs.GetInt("last_opened_arena", -1);
	}

	public static void saveLastOpenedArenaIndex(int index) {
		PlayerPrefs.SetInt("last_opened_arena", index);
		PlayerPrefs.Save();
	}

	private static float volumeOf(string setting) {
		if (setting == "off") {
			return 0f;
		}
		return 1f;
	}

	private static void saveString(string key, string value) {
		PlayerPrefs.SetString(key, value);
		PlayerPrefs.Save();
	}

	public static string loadMusic() {
		string setting = PlayerPrefs.GetString("music", "on");
		SoundManager.globMusicVol = volumeOf(setting);
		return setting;
	}

	public static void saveMusic(string setting) {
		saveString("music", setting);
		SoundManager.globMusicVol = volumeOf(setting);
	}

	public static string loadSound() {
		string setting = PlayerPrefs.GetString("sound", "on");
		SoundManager.globSoundVol = volumeOf(setting);
		return setting;
	}

	public static void saveSound(string setting) {
		saveString("sound", setting);
		SoundManager.globSoundVol = volumeOf(setting);
	}

	public static string loadHelp() {
		return PlayerPrefs.GetString("help", "on");
	}

	public static void saveHelp(string setting) {
		saveString("help", setting);
	}

	public static string loadCameraRotation() {
		return PlayerPrefs.GetString("camera_rotation", "off");
	}

	public static void saveCameraRotation(string setting) {
		saveString("camera_rotation", setting);
	}

	public static float loadCameraZoom() {
		return PlayerPrefs.GetFloat("camera_zoom", 1f);
	}

	public static void saveCameraZoom(float zoom) {
		PlayerPrefs.SetFloat("camera_zoom", zoom);
		PlayerPrefs.Save();
	}

	public static string loadLanguage() {
		if (PlayerPrefs.HasKey("language")) {
			return PlayerPrefs.GetString("language");
		}
		return Local.getLangBySystem();
	}

	public static void saveLanguage(string lang) {
		saveString("language", lang);
	}

	public static int loadCurrentSkinIndex() {
		return PlayerPrefs.GetInt("skin", 0);
	}

	public static void saveCurrentSkinIndex(int index) {
		PlayerPrefs.SetInt("skin", index);
		PlayerPrefs.Save();
	}

	public static int loadUnlockedSkin(int index) {
		return PlayerPrefs.GetInt("skin_unlocked_" + index, 0);
	}

	public static void saveUnlockedSkin(int index) {
		PlayerPrefs.SetInt("skin_unlocked_" + index, 1);
		PlayerPrefs.Save();
	}

	public static int loadRatedBefore() {
		return PlayerPrefs.GetInt("rated_before", 0);
	}

	public static void saveRatedBefore(int rated) {
		PlayerPrefs.SetInt("rated_before", rated);
		PlayerPrefs.Save();
	}

	public static void saveLastAdTimeNow() {
		lastAdTime = Time.realtimeSinceStartup;
	}

	public static bool loadPremium() {
		return PlayerPrefs.GetInt("premium", 0) == 1;
	}

	public static void savePremium() {
		PlayerPrefs.SetInt("premium", 1);
		PlayerPrefs.Save();
	}
}
