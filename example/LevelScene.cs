// The level scenes "lev1"..."lev48": one generic table (12 x 8, top at y = 0, centre at the
// origin) with the camera rig looking at it, the player ball, enemies of four abilities, six
// holes, five stars, a shield, a mass and a power item, and the level's canvases with their
// buttons wired as in the inspector. The canvases come before _MAIN, so that PauseMenu,
// LevelDescOkButton and PremiumWindow find their buttons before LevelMain.Start hides them.
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class LevelScene
{
	public static void Build(int level)
	{
		Table(level);
		SpecialScenes.Add(level);
	}

	// The whole generic level for the scene number given (a level's or an arena's; the table is
	// the same for each): objects first, the UI, then _MAIN with LevelMain and InventoryManager.
	public static void Table(int level)
	{
		GameObject rig = Kit.Obj("_MultipurposeCameraRig");
		Kit.Audio(rig);
		rig.AddComponent<UnityStandardAssets.Cameras.AutoCam>();
		GameObject pivot = Kit.Obj("Pivot", rig.transform, new Vector3(0, 2, 0));
		Kit.Audio(pivot);
		Kit.Cam("MainCamera", pivot.transform, new Vector3(LevelMain.cameraPosXDefault, LevelMain.cameraPosYDefault, LevelMain.cameraPosZDefault), Vector3.zero, "MainCamera");

		Kit.Box("Table", null, new Vector3(0, -0.5f, 0), new Vector3(12, 1, 8), "Ground");
		Kit.Box("clickArea", null, new Vector3(0, -0.3f, 0), new Vector3(200, 0.1f, 200), "ClickArea");
		for (int i = 0; i < 6; i++) AddHole("Hole" + (i + 1), new Vector3(i % 3 * 6 - 6, -0.5f, i < 3 ? -4 : 4));

		GameObject player = Kit.Ball("Player", null, new Vector3(0, 0.5f, 2), "Player", GameData.skinDefaultMass);
		Kit.Audio(player);
		player.AddComponent<SkinData>().skins = Kit.Mats("skin_", 10);
		Clips(player.AddComponent<ClickToMove>()).clickLayerMask = 1;

		// Abilities: 0 plain, 2 sly, 3 dark blue (second hit), 4 red (evades).
		int[] abilities = { 0, 2, 3, 4 };
		for (int i = 0; i < abilities.Length; i++) AddEnemy("Enemy" + (i + 1), new Vector3(i % 2 * 6 - 3 + i / 2, 0.5f, -1 - i / 2 * 2), abilities[i]);
		for (int i = 0; i < 5; i++) AddItem("Star" + (i + 1), new Vector3(i * 2 - 4, 0.5f, i % 2 * 2), 0);
		string[] bonus = { "ItemShield", "ItemMass", "ItemPower" };
		for (int i = 0; i < 3; i++) AddItem(bonus[i], new Vector3(i * 4 - 4, 0.5f, 3), i + 1);

		GameObject tap = Kit.Obj("tapposition");
		tap.AddComponent<Renderer>();
		tap.AddComponent<TapPosition>();
		Kit.Obj("PickUpStarEffect").AddComponent<ParticleSystem>();

		LevelMain lm = null;
		GameObject canvas = Kit.Ui("Canvas", null);
		Kit.Labels(canvas, "ScoreCounter ComboCounterText cameraSettingDesc");
		Kit.Label("TimeCounter", canvas.transform).gameObject.AddComponent<TimeCounter>();
		Kit.Img("turn_wait", canvas).transform.localScale = Vector3.zero;
		Kit.Img("cameraSettingPanel", canvas);
		Kit.Ui("cameraSlider", canvas.transform).AddComponent<Slider>();
		Kit.Btns(canvas, "PauseButton cameraAutorotateButton cameraSettingsSave", () => lm.pauseClicked());
		Button[] items = Kit.Btns(canvas, "itemBtn1 itemBtn2 itemBtn3");

		GameObject help = Kit.Ui("LevelStartHelpWindow", canvas.transform);
		help.AddComponent<LevelDescOkButton>();
		GameObject helpPanel = Kit.Img("LevelStartHelpWindowPanel", help);
		Kit.Labels(helpPanel, "LevelStartHelpWindowPanelDesc");
		Kit.Btns(helpPanel, "OkBtn");

		GameObject done = Kit.Img("LevelCompleteWindow", canvas);
		Kit.Labels(done, "LevelCmpText LevelCmpScoresText rate_game");
		Kit.Img("rate_game_image", done);
		Kit.Btns(done, "LevelCmpNextBtn LevelCmpRestartBtn LevelCmpExitBtn rate_game_button social_cmp_share RemoveAdsBtn");
		for (int i = 1; i <= 5; i++)
		{
			ImageLevelCmpStar star = Kit.Img("lev_cmp_star_" + i + "_grey", done).AddComponent<ImageLevelCmpStar>();
			star.spriteGrey = Kit.Sprite("star_grey");
			star.spriteGolden = Kit.Sprite("star_golden");
		}
		GameObject soon = Kit.Img("levels_soon_panel", done);
		Kit.Labels(soon, "levels_soon_text");
		Kit.Btns(soon, "social_fb social_tw social_vk social_in levels_soon_back", () => lm.socialClick("fb"), () => lm.socialClick("tw"),
			() => lm.socialClick("vk"), () => lm.socialClick("in"), () => lm.socialBackClick());
		GameObject info = Kit.Img("level_cmp_info_window", done);
		Kit.Labels(info, "level_cmp_info_text");
		Kit.Btns(info, "level_cmp_info_ok_btn");

		GameObject pause = Kit.Ui("PauseCanvas", null);
		Clips(pause.AddComponent<PauseMenu>());
		Kit.Labels(pause, "PauseTitle");
		Kit.Btns(pause, "PauseContinueButton PauseRestartBtn PauseExitBtn PauseSoundBtn PauseMusicBtn PauseCameraButton");

		GameObject end = Kit.Ui("LevelEndCanvas", null);
		Kit.Labels(end, "LevelEndHelp");
		Kit.Btns(end, "RestartButton MenuButton SkipLevelBtn", () => lm.restartClicked());
		GameObject skip = Kit.Img("skip_level_ad_panel", end);
		Kit.Labels(skip, "skip_level_text");
		Kit.Btns(skip, "skip_level_yes skip_level_no");

		// PremiumWindow adds the listeners of its buttons itself and hides its canvas.
		GameObject prem = Kit.Ui("PremiumCanvas", null);
		Kit.Labels(prem, "premium_ads_desc premium_skins_desc premium_levels_desc");
		Kit.Btns(prem, "premium_back premium_ok");
		Clips(prem.AddComponent<PremiumWindow>());

		GameObject main = Kit.Obj("_MAIN");
		lm = Clips(main.AddComponent<LevelMain>());
		InventoryManager inv = main.AddComponent<InventoryManager>();
		inv.itemBtn1 = items[0];
		inv.itemBtn2 = items[1];
		inv.itemBtn3 = items[2];
	}

	// An enemy ball of the given ability (tag Enemy): every several seconds it pushes toward the
	// player (within a quarter unit) when it sees it.
	public static Enemy AddEnemy(string name, Vector3 position, int ability)
	{
		Enemy e = Kit.Ball(name, null, position, "Enemy", GameData.skinDefaultMass).AddComponent<Enemy>();
		e.ability = ability;
		e.impulsePower = 40;
		e.accuracy = 0.25f;
		e.actionCounterLimit = 4;
		e.actionCounterLimitRandomizer = 4;
		return e;
	}

	// An item (tag Item) by ItemObject.itemDataIndex: 0 star, 1 shield, 2 mass, 3 power.
	public static ItemObject AddItem(string name, Vector3 position, int itemDataIndex)
	{
		GameObject go = Kit.Obj(name, null, position, "Item");
		go.AddComponent<SphereCollider>();
		go.AddComponent<Renderer>();
		ItemObject io = go.AddComponent<ItemObject>();
		io.itemDataIndex = itemDataIndex;
		return io;
	}

	public static Hole AddHole(string name, Vector3 position)
	{
		GameObject go = Kit.Obj(name, null, position);
		go.AddComponent<SphereCollider>();
		return go.AddComponent<Hole>();
	}

	// Every public AudioClip field an inspector would fill, as a clip named after the field.
	public static T Clips<T>(T script) where T : MonoBehaviour
	{
		foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
			if (f.FieldType == typeof(AudioClip)) f.SetValue(script, Kit.Clip(f.Name));
		return script;
	}
}
