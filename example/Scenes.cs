/*
 * Builds each scene's objects in code when the engine loads a level. Host installs Build as
 * Engine.SceneBuilder, and Build clears shown and then runs the builder whose scene name matches.
 * A name that matches none builds nothing. The builders make objects through Child, Popup and
 * Label, then assign them to the script fields of the same name. Popups start hidden and are
 * listed in shown, so Host's open command can activate them. Host calls BuildSoundManager once and
 * stores its result in Engine.assets under SoundManagerPrefab.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds the game's three scenes in code, as Unity builds them from their scene files: objects
/// named after the script fields that they fill, and the fields wired.
/// </summary>
public static class Scenes {

	/// <summary>
	/// The names are decoded once, when the class is first used. Build matches the loaded level
	/// name against them.
	/// </summary>
	public static readonly string Home = EncryptManager.getInstance().decode("CywVPQ==");
	public static readonly string Ready = EncryptManager.getInstance().decode("ESYZPBc=");
	public static readonly string Main = EncryptManager.getInstance().decode("DiIRNg==");
	public static readonly string SoundManagerPrefab = EncryptManager.getInstance().decode("ECwNNgoLIi0ZPws0");

	// Layers of the level's boxes.
	public const int Ground = 8, Brick = 9, Enemy = 10, HeadTrigger = 11;

	/// <summary>The objects of the loaded scene that a plain button shows, by name.</summary>
	public static readonly Dictionary<string, GameObject> shown = new Dictionary<string, GameObject>();

	public static void Build (string name) {
		// Engine.Load destroys the old scene's root objects before calling this, so entries kept
		// from it would point at destroyed popups.
		shown.Clear();
		if (name == Home) {
			BuildHome();
		} else if (name == Ready) {
			BuildReady();
		} else if (name == Main) {
			BuildMain();
		}
	}

	/// <summary>The sound manager's prefab: one AudioSource a field, on a child named after it.</summary>
	public static GameObject BuildSoundManager () {
		// Engine.Prefab marks the object as an asset, so it and its children are never active in
		// the hierarchy. Their components do not Awake until Instantiate copies them.
		GameObject prefab = Engine.Prefab(SoundManagerPrefab);
		PriraDor.SoundManager manager = prefab.AddComponent<PriraDor.SoundManager>();
		// Engine.Copy remaps these AudioSource references to the matching children of each copy.
		foreach (FieldInfo field in typeof(PriraDor.SoundManager).GetFields())
			if (field.FieldType == typeof(AudioSource))
				field.SetValue(manager, Child(field.Name, prefab).AddComponent<AudioSource>());
		return prefab;
	}

	static void BuildHome () {
		GameObject scene = new GameObject("HomeScene");
		scene.AddComponent<HomeScene>().popupExit = Popup("popupExit", scene);
		scene.AddComponent<HomeButton>();
		PopupSetting setting = Popup("popupSetting", scene).AddComponent<PopupSetting>();
		setting.btn_sound = Child("btn_sound", setting.gameObject);
		setting.btn_music = Child("btn_music", setting.gameObject);
		Child("icon", setting.btn_sound).AddComponent<UISprite>();
		Child("icon", setting.btn_music).AddComponent<UISprite>();
		new GameObject("ShowAdmob").AddComponent<ShowAdmob>();
	}

	static void BuildReady () {
		GameObject scene = new GameObject("ReadyScene");
		// Engine.Load holds back Awake until Build returns, so fields assigned after AddComponent
		// are already set when Awake runs.
		ReadyScene ready = scene.AddComponent<ReadyScene>();
		ready.numLifeCenter = Label("numLifeCenter", scene);
		ready.numLevelCenter = Label("numLevelCenter", scene);
		ready.numLevelTop = Label("numLevelTop", scene);
		ready.numScoreTop = Label("numScoreTop", scene);
		ready.numCoinTop = Label("numCoinTop", scene);
	}

	static void BuildMain () {
		GameObject scene = new GameObject("MainScene");
		MainScene main = scene.AddComponent<MainScene>();
		scene.AddComponent<MainButton>();
		// cameraObj is a root object at the origin, so its children's local offsets of ±4.8 and
		// ±3.2 are also their world positions.
		main.cameraObj = new GameObject("cameraObj").transform;
		main.postLeftCamera = Child("postLeftCamera", main.cameraObj.gameObject).transform;
		main.postLeftCamera.localPosition = new Vector3(-4.8f, -3.2f);
		main.postRightCamera = Child("postRightCamera", main.cameraObj.gameObject).transform;
		main.postRightCamera.localPosition = new Vector3(4.8f, 3.2f);

		main.textScore = Label("textScore", scene);
		main.textCoin = Label("textCoin", scene);
		main.TextMap = Label("TextMap", scene);
		main.textTime = Label("textTime", scene);
		// With Ground 8, Brick 9, Enemy 10 and HeadTrigger 11, the masks are 2048, 256 | 512 =
		// 768, and 1024.
		main.mask_HeadTrigger = 1 << HeadTrigger;
		main.mask_DefaultMap = 1 << Ground | 1 << Brick;
		main.layerEnemy = 1 << Enemy;

		main.popupPause = Popup("popupPause", scene);
		main.popupPause.AddComponent<PopupPause>();
		main.popupWin = Popup("popupWin", scene);
		PopupWin win = main.popupWin.AddComponent<PopupWin>();
		win.btn_Next = Child("btn_Next", main.popupWin);
		win.lLevelMax = Child("lLevelMax", main.popupWin);
		win.lLevelMax.SetActive(false);
		main.popupLose = Popup("popupLose", scene);
		main.popupLose.AddComponent<PopupLose>();

		main.moveButton_Parent = Child("moveButton_Parent", scene);
		main.btn_PlayerLeft = Child("btn_PlayerLeft", main.moveButton_Parent).AddComponent<ETCButton>();
		main.btn_PlayerRight = Child("btn_PlayerRight", main.moveButton_Parent).AddComponent<ETCButton>();
		main.btn_PlayerJump = Child("btn_PlayerJump", main.moveButton_Parent).AddComponent<ETCButton>();
		main.btn_PlayerDown = Child("btn_PlayerDown", main.moveButton_Parent).AddComponent<ETCButton>();
		main.btn_PlayerDown.gameObject.SetActive(false);
		main.btn_PlayerShoot = Child("btn_PlayerShoot", main.moveButton_Parent).AddComponent<ETCButton>();

		// MainScene must declare public fields level1 through level11, or GetField returns null
		// here. Each level starts inactive.
		for (int i = 1; i <= 11; i++) {
			GameObject level = Child("level" + i, scene);
			level.SetActive(false);
			typeof(MainScene).GetField("level" + i).SetValue(main, level);
		}
		main.Ins_Obj_Parent = new GameObject("Ins_Obj_Parent");

		// These are prefabs kept out of the scene, to be copied with Instantiate.
		main.textCoinAdd_obj = Engine.Prefab("textCoinAdd_obj");
		main.textCoinAdd_obj.AddComponent<tk2dTextMesh>();
		main.textCoinAdd_obj.AddComponent<Item_Coin_Controller>().typeItem = TypeItem.text;
		main.s1Up = Engine.Prefab("s1Up");
		main.effectWinObj = Engine.Prefab("effectWinObj");
		main.bulletEnemy4 = Engine.Prefab("bulletEnemy4");
		main.bulletEnemy4.AddComponent<BulletEnemy_Controller>();
	}

	/// <summary>
	/// Setting parent keeps the world position, so the local position is zeroed afterwards. For a
	/// parent at (2, 1), the child would otherwise keep local (-2, -1).
	/// </summary>
	public static GameObject Child (string name, GameObject parent) {
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		child.transform.localPosition = Vector3.zero;
		return child;
	}

	/// <summary>
	/// A later popup with the same name replaces the earlier one in shown.
	/// </summary>
	static GameObject Popup (string name, GameObject parent) {
		GameObject popup = Child(name, parent);
		popup.SetActive(false);
		shown[name] = popup;
		return popup;
	}

	static UILabel Label (string name, GameObject parent) {
		return Child(name, parent).AddComponent<UILabel>();
	}
}
