// The "Menu" scene: the menu ball with its skins, the skin camera with the chest and lock, the
// menu's enemy balls, and the canvases (home, options, play, skins, premium) with their buttons
// wired as in the inspector. The scripts are added last, in the order their Start must run:
// HomeMenu first (language, saved data, every label), PlayMenu before MenuMainData hides its
// canvas, MenuMainData before OptionsMenu and PremiumWindow hide theirs.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class MenuScene
{
	public static void Build()
	{
		AudioClip click = Kit.Clip("button_click");
		HomeMenu home = null;
		SkinMenu skins = null;
		PlayMenu play = null;
		OptionsMenu options = null;

		Kit.Audio(Kit.Cam("Main Camera", null, new Vector3(0, 3, -8), Vector3.zero, "MainCamera").gameObject, "menu_theme").playOnAwake = true;
		GameObject sphere = Kit.Obj("Sphere");
		sphere.AddComponent<Renderer>();
		sphere.AddComponent<SkinData>().skins = Kit.Mats("skin_", 11);
		Kit.Cam("SkinCamera", null, new Vector3(0, 1, -3), Vector3.zero);
		Kit.Obj("skin_chest");
		Kit.Obj("skin_lock");
		for (int i = 1; i <= 3; i++) Kit.Ball("menu_enemy" + i, null, new Vector3(i * 3 - 6, 0, 4), "Untagged").AddComponent<EnemyMenu>();
		GameObject main = Kit.Obj("_MENU_MAIN");
		Kit.Audio(main);

		GameObject hc = Kit.Ui("HomeCanvas", null);
		Kit.Labels(hc, "main_score_text");
		Kit.Img("home_star_image", hc);
		// OptionsButton's second listener hides the home canvas, which OptionsMenu.backClick shows again.
		Kit.Btns(hc, "PlayButton OptionsButton HelpButton ExitButton ball_select_btn social_sh trophy_image leaderboard_image social_fb social_tw social_vk social_in",
			() => home.playClick(), () => { home.optionsClick(); hc.SetActive(false); }, () => home.helpClick(), () => home.exitClick(),
			() => home.skinClick(), () => home.socialClick("sh"), () => home.achievementClicked(), () => home.leaderboardClicked(),
			() => home.socialClick("fb"), () => home.socialClick("tw"), () => home.socialClick("vk"), () => home.socialClick("in"));
		GameObject help = Kit.Img("main_menu_help_panel", hc);
		Kit.Labels(help, "main_menu_help_text");
		Kit.Btns(help, "main_menu_help_left main_menu_help_right main_menu_help_back",
			() => home.mainMenuHelpLeftClick(), () => home.mainMenuHelpRightClick(), () => home.mainMenuHelpBackClick());

		GameObject oc = Kit.Ui("OptionsCanvas", null);
		Kit.Labels(oc, "TextSoundVolume TextMusicVolume TextLanguage TextHelp");
		Kit.Btns(oc, "MusicBtnOff SoundBtnOff HelpBtnOff LanguageEn BackButton RestoreButton",
			() => home.musicSwitch(), () => home.soundSwitch(), () => home.helpSwitch(), () => home.langSwitch(),
			() => options.backClick(), () => options.restoreClick());

		GameObject pc = Kit.Ui("PlayCanvas", null);
		Kit.Audio(pc);
		Kit.Labels(pc, "chooseLevel play_canvas_score play_canvas_stars");
		Kit.Img("play_canvas_star", pc);
		Kit.Img("preloader", pc);
		Kit.Btns(pc, "btn_left btn_right btn_back btn_arena LevelUnlockAllBtn", () => play.playMenuLeftClick(), () => play.playMenuRightClick(),
			() => play.playMenuBackClick(), () => play.playMenuArenaClick(), () => play.unlockAllClick());
		// lsbN: the level button, the star and the lock are its first three Images (PlayMenu takes
		// the third as the lock), then the stars label "Text".
		for (int i = 1; i <= 6; i++)
		{
			GameObject lsb = Kit.Ui("lsb" + i, pc.transform);
			LevelSelectButton ls = lsb.AddComponent<LevelSelectButton>();
			ls.buttonClick = click;
			Kit.Btn("level0", lsb.transform, () => ls.onClick());
			Kit.Img("star", lsb);
			Kit.Img("lock" + i, lsb);
			Kit.Label("Text", lsb.transform);
		}
		GameObject soon = Kit.Img("levels_soon_panel", pc);
		Kit.Labels(soon, "levels_soon_text");
		Kit.Btns(soon, "levels_soon_back", () => play.playMenuSoonBackClick());

		GameObject sc = Kit.Ui("SkinCanvas", null);
		Kit.Labels(sc, "main_score_text_skin skin_title skin_mass skin_speed_start skin_power skin_desc skin_video_ad_request_text");
		Kit.Img("skin_preview", sc);
		Kit.Img("panel_video_ad_req", sc);
		for (int i = 0; i < 9; i++)
		{
			SkinInfoStar star = Kit.Img("skin_star_" + (i / 3 + 1) + "_" + (i % 3 + 1), sc).AddComponent<SkinInfoStar>();
			star.enabledImage = Kit.Sprite("star_on");
			star.disabledImage = Kit.Sprite("star_off");
		}
		Kit.Btns(sc, "skin_btn_left skin_btn_right SkinSelectBtn SkinBackBtn SkinUnlockAllBtn skin_ad_yes skin_ad_no",
			() => skins.skinLeftClick(), () => skins.skinRightClick(), () => skins.selectSkinClick(), () => skins.backSkinClick(),
			() => skins.unlockAllClick(), () => skins.adYesClick(), () => skins.adNoClick());

		// PremiumWindow adds the listeners of its buttons itself.
		GameObject prem = Kit.Ui("PremiumCanvas", null);
		Kit.Labels(prem, "premium_ads_desc premium_skins_desc premium_levels_desc");
		Kit.Btns(prem, "premium_back premium_ok");

		home = hc.AddComponent<HomeMenu>();
		home.buttonClick = click;
		home.menuTheme = Kit.Clip("menu_theme");
		hc.AddComponent<IAPManager>();
		(skins = main.AddComponent<SkinMenu>()).buttonClick = click;
		(play = pc.AddComponent<PlayMenu>()).buttonClick = click;
		main.AddComponent<MenuMainData>();
		(options = oc.AddComponent<OptionsMenu>()).buttonClick = click;
		prem.AddComponent<PremiumWindow>().buttonClick = click;
	}
}
