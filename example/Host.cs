// The start: plays the engine's part, builds the scenes and runs frames on typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using EVP;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Main runs Start once, then passes each input line to Run and prints the answer. Start resets the
/// engine, makes Build the scene builder, builds a scene holding five managers whose Awake keeps
/// them across loads, then loads the menu.
/// </summary>
public static class Host
{
	// Objects that a scene holds hidden, by the start of their names.
	static readonly string[] hidden = { "window", "loadingScreen", "winPanel", "losePanel", "pauseUI", "fuelInd", "damageInd", "rankObject", "signals", "mirror", "sensorUI", "engineLight" };
	static readonly Color[] areaColors = { new Color(1, 0, 0), new Color(0, 1, 0) };
	/// <summary>
	/// Contacts opened by "enter" and closed by "exit"; each "wait" frame resends OnTriggerStay for
	/// every pair, and Build clears the list because the areas it names go with the old scene.
	/// </summary>
	static List<(GameObject area, Collider collider)> contacts = new List<(GameObject, Collider)>();

	public static void Main()
	{
		Start();
		for (string line; (line = Console.ReadLine()) != null;) {
			try {
				Console.WriteLine(Run(line));
			} catch (Exception e) {
				Console.WriteLine(e.Message);
			}
		}
	}

	public static void Start()
	{
		EngineHost.Reset();
		// Indices 0 and 1 hold empty names, so the three scenes sit at 2, 3 and 4 for a numeric
		// "load".
		Application.levels = new[] { "", "", "2_Menu", "3_Garage", "4_Game" };
		Application.buildScene = Build;
		Scene(root => {
			foreach (Type kept in new[] { typeof(MnPlayer), typeof(MnLoader), typeof(MnPopup), typeof(MnPurchase), typeof(MnUltimate) }) { Child(root, kept.Name).AddComponent(kept); }
		});
		Application.LoadLevel("2_Menu");
	}

	static void Build(string name)
	{
		contacts.Clear();
		Scene(root => {
			Add<MnAssets>(root);
			Add<MnGameUI>(root);
			if (name == "2_Menu") { Menu(root); }
			else if (name == "3_Garage") { Garage(root); }
			else if (name == "4_Game") { Drive(root); }
		});
	}

	static void Menu(GameObject root)
	{
		MnLevelMap map = Add<MnLevelMap>(root);
		map.levelButtons = new LevelButton[5];
		for (byte i = 0; i < 5; i++) {
			map.levelButtons[i] = Add<LevelButton>(map.gameObject, "Level" + i);
			map.levelButtons[i].id = i;
			map.levelButtons[i].questType = i % 2 == 0 ? QuestType.Car : QuestType.Quest;
		}
		Add<FreeLevelButton>(root, "FreeLevel");
	}

	static void Garage(GameObject root)
	{
		MnGarageUI garage = Add<MnGarageUI>(root);
		GameObject prefabs = Child(root, "prefabs");
		// Inactive, so the button templates under it never wake; Instantiate copies have no parent
		// and keep their own active flag, so they wake at once.
		prefabs.SetActive(false);
		garage.colorSelect = Add<ColorSelect>(garage.gameObject, "colorSelect");
		garage.colorSelect.grid = garage.colorSelect.gameObject.AddComponent<UIGrid>();
		garage.colorSelect.colorButtonPrefab = Add<ColorButton>(prefabs).gameObject;
		garage.wheelSelect = Add<WheelSelect>(garage.gameObject, "wheelSelect");
		garage.wheelSelect.grid = garage.wheelSelect.gameObject.AddComponent<UIGrid>();
		garage.wheelSelect.wheelButtonPrefab = Add<WheelButton>(prefabs).gameObject;
	}

	static void Drive(GameObject root)
	{
		GameObject car = Child(root, "car");
		MnAvatar avatar = Add<MnAvatar>(root);
		// Disabled, so the frame loop gives it no Start or Update until it is enabled; Awake still
		// reaches it.
		avatar.enabled = false;
		avatar.vehicleController = car.AddComponent<VehicleController>();
		avatar.vehicleAudio = car.AddComponent<VehicleAudio>();
		avatar.vehicleAudio.engine.audioSource = Add<AudioSource>(car, "engineAudio");
		avatar.effectsBody = car.AddComponent<EffectsBody>();
		avatar.effectsBody.engine = avatar.vehicleController;
		// Four triggers share one name, so "enter" can put up to four of them into one area.
		foreach (string collider in new[] { "bodyTrigger", "sensorTrigger", "parkTrigger", "parkTrigger", "parkTrigger", "parkTrigger" }) { Add<BoxCollider>(car, collider); }
		// Odd levels are missions in a given car.
		if (Singleton<MnPlayer>.ins.levelSave.nextLevel % 2 == 1) { car.AddComponent<QuestCar>(); }
		ParkArea park = Add<ParkArea>(root);
		park.transform.position = new Vector3(0, 0, 100);
		park.colors = areaColors;
		WaitArea wait = Add<WaitArea>(root);
		wait.transform.position = new Vector3(50, 0, 50);
		wait.colors = areaColors;
		wait.onFinish = new UnityEvent();
		wait.onFinish.AddListener(Add<MnScorePanel>(root).SetWinPanel);
		Add<MnControlUI>(root);
		Add<MnInput>(root);
		MnGPS gps = Add<MnGPS>(root);
		gps.gpsArrow = Child(car, "gpsArrow").transform;
		gps.curPoint = park.transform;
		MnLevel level = Add<MnLevel>(root);
		level.car = car;
		level.levelTime = 300;
		Add<MnMainCam>(root);
		Add<VehicleHud>(root);
	}

	// Each empty reference field gets a child named after it; activating the root runs Awake and OnEnable.
	static void Scene(Action<GameObject> build)
	{
		GameObject root = new GameObject("scene");
		// The root stays inactive while building, so nothing wakes before Fill has set every
		// field.
		root.SetActive(false);
		build(root);
		// Fill runs after build, so references set by build stay and only empty fields get
		// children.
		foreach (GameObject go in Tree(root)) { foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>()) { Fill(b); } }
		// Switched off before the root activates, so these never wake now; a name such as signals0
		// matches by its start.
		foreach (GameObject go in Tree(root)) { if (hidden.Any(go.name.StartsWith)) { go.SetActive(false); } }
		root.SetActive(true);
		// The children become top-level objects; the empty root is not kept, so the next load
		// removes it, while children whose Awake called DontDestroyOnLoad stay.
		while (root.transform.childCount > 0) { root.transform.GetChild(0).SetParent(null); }
	}

	static List<GameObject> Tree(GameObject root)
	{
		return EngineHost.objects.Where(go => go.transform.root == root.transform).ToList();
	}

	/// <summary>
	/// Only public instance fields that are still null are filled, each with a child named after
	/// the field; a GameObject array gets three (frontLights0 to frontLights2). Transform is tested
	/// before the general component case, so no second Transform is added; a new component is
	/// filled in turn, and other types such as Sprite stay null.
	/// </summary>
	static void Fill(Component c)
	{
		foreach (FieldInfo f in c.GetType().GetFields()) {
			if (f.GetValue(c) != null) { continue; }
			if (f.FieldType == typeof(GameObject[])) { f.SetValue(c, new[] { 0, 1, 2 }.Select(i => Child(c.gameObject, f.Name + i)).ToArray()); }
			else if (f.FieldType == typeof(GameObject)) { f.SetValue(c, Child(c.gameObject, f.Name)); }
			else if (f.FieldType == typeof(Transform)) { f.SetValue(c, Child(c.gameObject, f.Name).transform); }
			else if (f.FieldType.IsSubclassOf(typeof(Component))) {
				Component added = Child(c.gameObject, f.Name).AddComponent(f.FieldType);
				f.SetValue(c, added);
				Fill(added);
			}
		}
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent.transform);
		return go;
	}

	static T Add<T>(GameObject parent, string name = null) where T : Component
	{
		return Child(parent, name ?? typeof(T).Name).AddComponent<T>();
	}

	/// <summary>
	/// The first name matches any object, nested or not, and each later name must be a direct child
	/// of the previous match; the earliest-created match wins, and a missing step gives null, as
	/// "MnPopup/window" shows.
	/// </summary>
	public static GameObject Find(string path)
	{
		GameObject go = null;
		foreach (string name in path.Split('/')) {
			go = EngineHost.objects.FirstOrDefault(o => o.name == name && (go == null || o.transform.parent == go.transform));
			if (go == null) { return null; }
		}
		return go;
	}

	public static string Run(string line)
	{
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		GameObject target = w.Length > 1 ? Find(w[1]) : null;
		switch (w.FirstOrDefault()) {
		case "load":
			// A number is a level index and anything else a scene name; an unknown name gives
			// index -1, which throws.
			if (int.TryParse(w[1], out int index)) { Singleton<MnLoader>.ins.LoadLevel(index, true); }
			else { Singleton<MnLoader>.ins.LoadLevel(w[1], true); }
			return "loaded " + Application.levels[Application.loadedLevel];
		case "axis":
			Input.axes[w[1]] = float.Parse(w[2], CultureInfo.InvariantCulture);
			return "ok";
		case "wait":
			// Seconds become 0.02-second frames, rounded: 1 gives 50 frames, while 0.01 gives 0.5,
			// which rounds to the even 0, so no frame runs.
			for (int i = (int)Math.Round(float.Parse(w[1], CultureInfo.InvariantCulture) / 0.02f); i > 0; i--) {
				EngineHost.Frame(0.02f);
				foreach (var c in contacts.ToArray()) { c.area.SendMessage("OnTriggerStay", c.collider); }
			}
			return "ok";
		case "hit":
			Find("car").SendMessage("OnCollisionEnter");
			return "ok";
		case "show":
			return string.Join("\n", EngineHost.objects.Where(go => go.activeInHierarchy && go.GetComponent<UILabel>() != null).Select(go => go.name + ": " + go.GetComponent<UILabel>().text));
		}
		if (target == null) { return w.Length > 1 ? "no object " + w[1] : "unknown command " + line; }
		switch (w[0]) {
		case "click":
			// An optional fourth word goes as text; Send converts it to the parameter's type.
			target.SendMessage(w[2], w.Length > 3 ? w[3] : null);
			return "ok";
		case "enter":
			// Takes the first collider under the car with that name that is not already in this
			// area; objects without a collider give null, which ?. handles.
			Collider collider = Tree(Find("car")).Select(go => go.GetComponent<Collider>()).FirstOrDefault(c => c?.name == w[2] && !contacts.Contains((target, c)));
			if (collider == null) { return "no collider " + w[2] + " outside " + w[1]; }
			contacts.Add((target, collider));
			target.SendMessage("OnTriggerEnter", collider);
			return "ok";
		case "exit":
			// With no match, Find gives the default pair, which Remove does not find, so the error
			// is returned.
			var contact = contacts.Find(c => c.area == target && c.collider.name == w[2]);
			if (!contacts.Remove(contact)) { return "no collider " + w[2] + " inside " + w[1]; }
			target.SendMessage("OnTriggerExit", contact.collider);
			return "ok";
		case "inspect":
			return Inspect(target);
		}
		return "unknown command " + line;
	}

	/// <summary>
	/// Numbers, text, bools and enums print directly; arrays other than engine-object arrays, and
	/// serializable types outside any namespace, print as JSON; nulls, object references and
	/// structs such as Vector3 are left out.
	/// </summary>
	static string Inspect(GameObject go)
	{
		string text = go.name + (go.activeInHierarchy ? " active" : " inactive");
		foreach (Component c in go.GetComponents<Component>()) {
			text += "\n" + c.GetType().Name;
			if (c is Transform t) { text += " position " + t.position + " angles " + t.localEulerAngles; }
			foreach (FieldInfo f in c.GetType().GetFields()) {
				object v = f.GetValue(c);
				Type type = v?.GetType();
				if (v is IConvertible) { text += " " + f.Name + "=" + Convert.ToString(v, CultureInfo.InvariantCulture); }
				else if (type != null && (type.IsArray && !(v is UnityEngine.Object[]) || type.Namespace == null && type.IsDefined(typeof(SerializableAttribute), false))) { text += " " + f.Name + "=" + JsonUtility.ToJson(v); }
			}
		}
		return text;
	}
}
