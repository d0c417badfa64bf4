/*
 * Stores every text the player sees as rows of key, English and Russian in static two-dimensional
 * tables, and looks texts up by key. tr picks a table from its type argument, finds the row with
 * findInArray, and reads column 1 or 2 depending on whether lng equals "ru". Help reads help and
 * helpFull in the same way, but by row index instead of by key. getLangBySystem maps the device
 * language to "en" or "ru", which a caller can store in lng before doing lookups. Because every
 * member is static, changing lng switches the language of all later lookups at once.
 */
using UnityEngine;

public class Local : MonoBehaviour {
	/// <summary>
	/// Chooses the text column for every lookup. Exactly "ru" selects column 2, and any other
	/// value, including "en", falls back to the English column 1. It stays Russian until something
	/// assigns it.
	/// </summary>
	public static string lng = "ru";
	/// <summary>
	/// Row 0 is the fallback: findInArray returns 0 when a key is absent, so tr then yields "[Not
	/// found]" or its Russian counterpart. Texts containing {N} are templates that tr returns
	/// unchanged, leaving the caller to replace the placeholder. Line breaks inside the texts are
	/// written as \n\r. The trailing "___" rows share one key, so a lookup of "___" always lands on
	/// the first of them. Every row must keep exactly three entries, because C# rejects a
	/// rectangular array literal whose rows differ in length.
	/// </summary>
	public static string[,] translations = new string[,]{
			{ "_",            			"[Not found]", 										"[Не найдено]" },
			{ "play",               	"Play",         									"Играть" },
			{ "options",        		"Options",    										"Настройки" },
			{ "help",         			"Help",        										"Помощь" },
			{ "exit",        	    	"Exit",        										"Выйти" },
			{ "back",    				"Back",												"Назад" },
			{ "text_sound_volume",		"Sound",											"Звук" },
			{ "text_music_volume",		"Music",											"Музыка" },
			{ "tutor_help_2",			"Collect stars to get more score\n\rand unlock new balls faster.\n\rCombo increases score.",
																							"Собирайте звезды, чтобы получить больше очков\n\rи быстрее открыть новые шары.\n\rКомбинации дают дополнительные очки." },
			{ "tutor_help_3",			"Other balls also move. \n\rBalls of different colors have different features. " +
																							"\n\rDrop all the balls to complete the level! ",
																							"Другие шары могут двигаться.\n\rРазные шары имеют разные особенности.\n\rСбросьте все шары, чтобы завершить уровень!" },
			{ "next_level",             "Next level",                                       "След. уровень" },
			{ "level_complete",         "Level {N} completed!",                             "Уровень {N} завершен!" },
			{ "stars",                  "Stars collected",                                  "Звезд собрано" },
			{ "restart",                "Try again",                                        "Начать заново" },
			{ "continue",               "Continue",                                         "Продолжить" },
			{ "pause",                  "Pause",                                            "Пауза" },
			{ "choose_level",           "Select level",                                     "Выберите уровень" },
			{ "language",               "Language",                                         "Язык" },
			{ "en",                     "EN",                                               "EN" },
			{ "ru",                     "RU",                                               "RU" },
			{ "on",                     "ON",                                               "ВКЛ" },
			{ "off",                    "OFF",                                              "ВЫКЛ" },
			{ "level",                  "Level",                                            "Уровень" },
			{ "total_score",            "Total score",                                      "Всего очков" },
			{ "restart2l",              "Try\n\ragain",                                     "Начать\n\rзаново" },
			{ "time_bonus",             "Time bonus",                                       "Бонус времени" },
			{ "your_best_result",       "Your new best score!",                             "Ваш новый лучший результат!" },
			{ "all_stars",              "All stars!",                                       "Все звезды!" },
			{ "arena",                  "Arena",                                            "Арена" },
			{ "choose_arena",           "Select arena",                                     "Выберите арену" },
			{ "autorotate_on",			"Autorotate ON",									"Автоповорот ВКЛ" },
			{ "autorotate_off",			"Autorotate OFF",									"Автоповорот ВЫКЛ" },
			{ "move_finger_to",			"Move slider to adjust camera position",			"Используйте слайдер, чтобы изменить позицию камеры" },
			{ "camera_settings",		"Camera settings",									"Настройки камеры" },
			{ "choose_arena_blocked",	"Complete levels \n\rto unlock arenas",				"Завершайте уровни, чтобы\n\rразблокировать арены" },
			{ "you_unblocked_arena",	"You have unlocked Arena {N}!",						"Вы разблокировали Арену {N}!" },
			{ "rate_game",				"Rate game",										"Оценить игру" },
			{ "share_from_menu_title",	"Download Billiard Adventures",						"Скачать Billiard Adventures" },
			{ "total_stars",			"Total stars",										"Звезд собрано" },
			{ "select_ball",			"Select ball",										"Выбрать шар" },
			{ "total_score_short",		"Score",											"Очков" },
			{ "total_stars_short",		"Stars",											"Звезд" },
			{ "collect_stars_unlock",	"Collect <color=#ffd800ff>{N}</color> stars\n\rto unlock this ball",
																							"Соберите <color=#ffd800ff>{N}</color> звезд,\n\rчтобы открыть этот шар" },
			{ "unlock_for",				"<color=#ffd800ff>Unlock\n\rfor {N}!</color>",		"<color=#ffd800ff>Открыть\n\rза {N}!</color>" },
			{ "watch_ad_to_unlock_ball","Watch video ad to unlock ball?",					"Посмотреть видеорекламу, чтобы разблокировать шар?" },
			{ "skin_0_title",			"1/10\n\r«Classical»",								"1/10\n\r«Классический»" },
			{ "skin_0_desc",			"Common ball",										"Обычный шар" },
			{ "mass",					"Mass",												"Масса" },
			{ "speed_for_turn",			"Turn waiting",										"Ожидание хода" },
			{ "hit_power",				"Hit power",										"Сила удара" },
			{ "select",					"Select",											"Выбрать" },
			{ "skin_1_title",			"2/10\n\r<color=#aaaaaaff>«Serenity»</color>",		"2/10\n\r<color=#aaaaaaff>«Безмятежность»</color>" },
			{ "skin_2_title",			"3/10\n\r<color=#99cc00ff>«Green Valley»</color>",	"3/10\n\r<color=#99cc00ff>«Зеленая Долина»</color>" },
			{ "skin_3_title",			"4/10\n\r<color=#ffff00ff>«Wasp»</color>",			"4/10\n\r<color=#ffff00ff>«Оса»</color>" },
			{ "skin_4_title",			"5/10\n\r<color=#ff8400ff>«Sunshine»</color>",		"5/10\n\r<color=#ff8400ff>«Солнечный Луч»</color>" },
			{ "skin_5_title",			"6/10\n\r<color=#f644b5ff>«Tulip»</color>",			"6/10\n\r<color=#f644b5ff>«Тюльпан»</color>" },
			{ "skin_6_title",			"7/10\n\r<color=#ff0000ff>«Rage»</color>",			"7/10\n\r<color=#ff0000ff>«Ярость»</color>" },
			{ "skin_7_title",			"8/10\n\r<color=#0098e7ff>«Clear Sky»</color>",		"8/10\n\r<color=#0098e7ff>«Чистое Небо»</color>" },
			{ "skin_8_title",			"9/10\n\r<color=#9600ffff>«Magic»</color>",			"9/10\n\r<color=#9600ffff>«Волшебство»</color>" },
			{ "skin_9_title",			"10/10\n\r<color=#aaaaaaff>«Night»</color>",		"10/10\n\r<color=#aaaaaaff>«Ночь»</color>" },
			{ "skin_1_desc",			"Other balls move rarely",							"Другие шары реже делают удары" },
			{ "skin_2_desc",			"Reduces power of other balls",						"Ослабляет силу удара других шаров" },
			{ "skin_3_desc",			"Reduces mass of other balls",						"Уменьшает массу других шаров" },
			{ "skin_4_desc",			"Power ups last longer",							"Бонусы действуют дольше" },
			{ "skin_5_desc",			"More time for combos",								"Больше времени на комбо" },
			{ "skin_6_desc",			"More score for combos",							"Больше очков за комбо" },
			{ "skin_7_desc",			"The revival after the fall",						"Возрождение после падения" },
			{ "skin_8_desc",			"More score for everything",						"Больше очков за все" },
			{ "skin_9_desc",			"Maximal power",									"Максимальная сила" },
			{ "no",						"No",												"Нет" },
			{ "yes",					"Yes",												"Да" },
			{ "sound_plus",				"[+] Sound",										"[+] Звук" },
			{ "sound_minus",			"[-] Sound",										"[-] Звук" },
			{ "music_plus",				"[+] Music",										"[+] Музыка" },
			{ "music_minus",			"[-] Music",										"[-] Музыка" },
			{ "skin_10_title",			"<color=#ff8400ff>More balls?</color>",				"<color=#ff8400ff>Больше шаров?</color>" },
			{ "skin_10_desc",			"<color=#ff8400ff>Watch for updates.\n\rNew balls coming soon!</color>",
																							"<color=#ff8400ff>Следите за обновлениями.\n\rНовые шары совсем скоро!</color>" },
			{ "new_levels_soon",		"Watch for updates.\n\rNew levels coming soon!",	"Следите за обновлениями.\n\rНовые уровни совсем скоро!" },
			{ "share_from_menu_text",	"Real-time billiard adventure with live balls, unique abilities " +
				"and power ups on 48 3D levels!",											"Бильярд-приключение с живыми шарами, уникальными способностями " +
				"и улучшениями на 48 трехмерных уровнях!" },
			{ "unlock_all",				"Unlock\n\rall!",									"Открыть\n\rвсе!" },
			{ "remove_ads",				"Remove ads!",										"Убрать рекламу!" },
			{ "skip_level",				"Skip level!",										"Пропустить уровень!" },
			{ "watch_ad_to_skip_level",	"Watch video ad to skip level?",					"Посмотреть видеорекламу, чтобы пропустить уровень?" },
			{ "purchase",				"Purchase",											"Купить" },
			{ "remove_ads_desc",		"Remove ads",										"Убрать рекламу" },
			{ "unlock_all_balls_desc",	"Unlock all balls",									"Открыть все шары" },
			{ "unlock_all_levels_desc",	"Unlock all levels",								"Открыть все уровни" },
			{ "restore_purchases",		"Restore\n\rpurchases",								"Восстановить\n\rпокупки" },
			{ "share_text_start",		"Real-time billiard adventure with live balls ",	"Бильярд-приключение с живыми шарами  " },
			{ "share_text_end",			" - Play free!",									" - Играть бесплатно!" },
			
			{ "___",					"___",												"___" },
			{ "___",					"___",												"___" },
			{ "___",					"___",												"___" },
			{ "___",					"___",												"___" },
			{
				"___",
				"___",
				"___"
			},
			{
				"___",
				"___",
				"___"
			},
			{
				"___",
				"___",
				"___"
			},
			{
				"___",
				"___",
				"___"
			},
			{
				"___",
				"___",
				"___"
			},
			{
				"___",
				"___",
				"___"
			}
	};
	/// <summary>
	/// tr reads this table only when its type argument is "level_desc". Row 0 holds empty strings
	/// here, so a key with no row yields an empty text rather than a "[Not found]" marker. Rows are
	/// found by key, so their order matters only for row 0 and for duplicate keys such as "___".
	/// </summary>
	public static string[,] translationsLevels = new string[,]{
			{ "_",            			"", 																				"" },
			{ "lev1_desc",				"Tap on the arrow to make the white ball move.\n\rDrop the green " +
				"ball into a hole\n\rYour white ball shouldn't fall into the hole!",										"Нажмите на стрелку, чтобы\n\rсовершить удар " +
				"шаром.\n\rСбросьте зеленый шар в лузу.\n\rВаш белый шар не должен упасть!" },
			{ "___",   					"___", 																				"___" },
			{ "lev7_desc",				"New ball - brown. It's heavier than others.",										"Новый шар - коричневый. Он тяжелее остальных." },
			{ "lev13_desc",				"New ball. Yellow ball moves barely touching you.", 								"Новый шар. Желтый шар бьет по касательной." },
			{ "lev19_desc",				"Orange ball can make double move.",												"Оранжевый шар может совершить двойной ход." },
			{ "lev25_desc",				"Red ball can evade your move.",													"Красный шар может уклониться от удара." },
			{ "lev43_desc",				"Black ball moves VERY often.",														"Черный шар делает ход ОЧЕНЬ часто." },
			{ "lev_arena_9_desc",		"Arena - endless game mode",														"Арена - режим бесконечной игры" },
			{ "lev37_desc",				"Violet ball has more power",														"Фиолетовый шар имеет большую силу удара" },
			{ "lev31_desc",				"Blue ball moves often",															"Синий шар делает ход часто" },
			{ "lev23_desc",				"You can move or rotate some objects on the level",									"Вы можете перемещать и вращать некоторые объекты на уровне" },
			{ "lev15_desc",				"Grey KG power up temporarily increases mass of the ball",							"Серый бонус KG временно увеличивает массу шара" },
			{ "lev21_desc",				"Green power up with shield icon temporarily stops movement of " +
					"all balls",																						"Зеленый бонус со значком щита временно останавливает ходы всех шаров" },
			{ "lev32_desc",				"Red power up temporarily increases power of ball",									"Красный бонус временно увеличивает силу удара" },
			{ "___",   					"___", 																				"___" },
			{
				"___",
				"___",
				"___"
			},
			{
				"___",
				"___",
				"___"
			},
			{
				"___",
				"___",
				"___"
			},
			{
				"___",
				"___",
				"___"
			}
	};

	
	/// <summary>
	/// Short tips read only by Help.getRandomHelp, which picks any row with equal chance and never
	/// looks at the key column, so each added row becomes a candidate at once. tr cannot reach
	/// these rows, because it searches only translations and translationsLevels.
	/// </summary>
	public static string[,] help = new string[,] {
		{
			"help_1",
			"Tap near screen corners to move faster",
			"Чем дальше от шара нажатие на экран - тем сильнее удар"
		},
		{
			"help_2",
			"Zoom camera in and out with pinch gestures",
			"Приближайте и удаляйте камеру жестом двух пальцев"
		},
		{
			"help_3",
			"Drop all balls to complete level",
			"Сбросьте все шары, чтобы завершить уровень"
		},
		{
			"help_4",
			"Collect stars to get more score",
			"Собирайте звезды, чтобы получить больше очков"
		},
		{
			"help_5",
			"Use stars to unlock new powerful balls",
			"Используйте звезды, чтобы открывать новые, более сильные шары"
		},
		{
			"help_6",
			"Combo of collected stars and dropped balls gives extra score",
			"Комбинации из сброшенных шаров и подобранных звезд дают дополнительные очки"
		},
		{
			"help_7",
			"Try arena mode to get scores as much as you can",
			"Попробуйте режим арены, чтобы набрать как можно больше очков"
		},
		{
			"help_8",
			"Grey KG power up temporarily increases mass of the ball",
			"Серый бонус KG временно увеличивает массу шара"
		},
		{
			"help_9",
			"Green power up with shield icon temporarily stops movement of all balls",
			"Зеленый бонус со значком щита временно останавливает ходы всех шаров"
		},
		{
			"help_10",
			"Red power up temporarily increases power of ball",
			"Красный бонус временно увеличивает силу удара"
		},
		{
			"help_11",
			"If you cannot complete level, try to choose another ball",
			"Если не можете пройти уровень, попробуйте выбрать другой шар"
		},
		{
			"help_12",
			"Red ball can evade your move",
			"Красный шар может уклониться от удара"
		},
		{
			"help_13",
			"Orange ball can make double move",
			"Оранжевый шар может совершить двойной ход"
		},
		{
			"help_14",
			"Arena - endless game mode",
			"Арена - режим бесконечной игры"
		},
		{
			"help_15",
			"You can move or rotate some objects on the level",
			"Вы можете перемещать и вращать некоторые объекты на уровне"
		}
	};
	
	/// <summary>
	/// Pages read by Help.getHelpPage with a zero-based row index, so row 0 is the page marked
	/// "1/10". The page numbers are written into the texts themselves, so inserting or reordering
	/// rows means renumbering the texts by hand in both languages.
	/// </summary>
	public static string[,] helpFull = new string[,] {
		{
			"help_1",
			"1/10 Movement\n\rTap screen to move in any direction. Tap near screen corners to move faster",
			"1/10 Движение\n\rНажимайте на экран для перемещения. Чем дальше от шара нажатие - тем сильнее удар"
		},
		{
			"help_2",
			"2/10 Camera\n\rZoom camera in and out with pinch gestures",
			"2/10 Камера\n\rПриближайте и удаляйте камеру жестом двух пальцев"
		},
		{
			"help_3",
			"3/10 Level\n\rDrop all balls to complete level",
			"3/10 Уровень\n\rСбросьте все шары, чтобы завершить уровень"
		},
		{
			"help_4",
			"4/10 Game over\n\rIf your ball falls into hole you have to restart level",
			"4/10 Падение\n\rЕсли ваш шар упадет вам придется начать уровень заново"
		},
		{
			"help_5",
			"5/10 Stars\n\rCollect stars to get more score. Use stars to unlock new powerful balls",
			"5/10 Звезды\n\rСобирайте звезды, чтобы получить больше очков. Используйте звезды, чтобы открывать новые, более сильные шары"
		},
		{
			"help_6",
			"6/10 Combo\n\rCombo of collected stars and dropped balls gives extra score",
			"6/10 Комбо\n\rКомбинации из сброшенных шаров и подобранных звезд дают дополнительные очки"
		},
		{
			"help_7",
			"7/10 Balls\n\rAll balls move and can drop your ball. Drop them all first to complete level",
			"7/10 Шары\n\rВсе шары двигаются и могут сбросить ваш шар в ямы. Сбросьте их всех, чтобы завершить уровень"
		},
		{
			"help_8",
			"8/10 New balls\n\r Unlock new balls in main menu. They are better and have unique abilities",
			"8/10 Новые шары\n\rОткрывайте новые шары в главном меню. Они имеют лучшие характеристики и уникальные особенности"
		},
		{
			"help_9",
			"9/10 Power ups\n\rCollect power ups to get temporary extra mass, protection and power",
			"9/10 Бонусы\n\rПодбирайте бонусы на уровнях, чтобы получить временное преимущество: массу, защиту и силу удара"
		},
		{
			"help_10",
			"10/10 Arena\n\rHere you can play endless level to get more scores. Amount of balls increases over time",
			"10/10 Арена\n\rВ этом режиме игры вы можете бесконечно улучшать свои очки. Со временем шаров на арене становится все больше и больше"
		}
	};
	
	/// <summary>
	/// Russian, Belarusian and Ukrainian map to "ru", and every other system language, including an
	/// unknown one, maps to "en". The code is only returned; lng is not assigned here.
	/// </summary>
	public static string getLangBySystem() {
		string r = "en";
		if(Application.systemLanguage == SystemLanguage.Russian ||
			Application.systemLanguage == SystemLanguage.Belarusian ||
			Application.systemLanguage == SystemLanguage.Ukrainian) {
			r = "ru";
		}
		
		Dbg.log("Local->getLangBySystem = "+r);
		return r; //en, ru
	}
	/// <summary>
	/// Translates a key by finding its row in the table chosen by type and returning the column for
	/// the current lng. For example, tr("play") finds row 1, so with lng "ru" it returns column 2,
	/// "Играть", and with lng "en" it returns "Play". An unknown key returns the text of row 0.
	/// </summary>
	public static string tr(string val, string type = "default") {
		int langID = 1;
		if(Local.lng=="ru") langID = 2;
		string[,] target = Local.translations;
		
		// Only "level_desc" selects the level table; every other type, including the default
		// "default", uses translations, so the assignment above is always replaced.
		switch(type) {
		case "level_desc":
			target = translationsLevels;
			break;
		default:
			target = translations;
			break;
		}
		
		// findInArray compares all three columns, so passing an already translated text also finds
		// its row. For example, tr("Играть") with lng "en" matches row 1 in column 2 and returns
		// "Play".
		int cellID = findInArray(target,val);
		// langID is only ever 1 or 2, so the result is always a text column and never the key in
		// column 0.
		string name = target[cellID,langID];
		return name;
	}
	
	/// <summary>
	/// Returns the index of the first row in which any cell equals term, or 0 when nothing matches.
	/// Because 0 is also the index of a genuine match in row 0, a caller gets the same result for
	/// "_" as for an unknown term. A table with no rows has an upper bound of -1, so the loop never
	/// runs and the result is 0.
	/// </summary>
	public static int findInArray(string[,] target, string term) {
		int find = 0;
		int xmax = target.GetUpperBound (0);
		int xmin = target.GetLowerBound (0);
		int ymax = target.GetUpperBound (1);
		int ymin = target.GetLowerBound (1);
		
		// Rows are scanned top to bottom and cells left to right, so a term present in several
		// rows resolves to the earliest one. For example, "Звезд собрано" appears under both
		// "stars" and "total_stars", and the "stars" row wins.
		for (int x = xmin; x <= xmax; x++) {
			for (int y = ymin; y <= ymax; y++) {
				// String == compares content rather than references, so keys built at runtime
				// still match the literals.
				if(target [x, y] == term) {
					return x;
				}
			}
		}
		// Reached only when no cell matched, which sends tr to the fallback text in row 0.
		return find;
	}
}
