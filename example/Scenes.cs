// The host's part that Unity's scene files play: registers the eight scenes in build order and builds each
// scene's objects in code, with the game's scripts on them and every inspector field the scripts read
// wired. Art is blank placeholders that have only a name. Prefabs are built inactive.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds every scene in code. Register hands each builder to Host, and the builders share the
/// small helpers below to create objects, colliders and named assets.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The order of these calls is the build order: index 0 is Splash and index 7 EndlessMode.
	/// Tests that load scenes by number rely on it.
	/// </summary>
	public static void Register()
	{
		Host.AddScene("Splash", Splash);
		Host.AddScene("MainMenu", MainMenu);
		// The second argument is both the script's field name and the hidden object's name.
		// EnvironmentSelection reads "Loading" and ModeSelection reads "loadingIMG".
		Host.AddScene("EnvironmentSelection", () => Menu<EnvironmentSelection>("EnvironmentSelection", "Loading"));
		Host.AddScene("ModeSelection", () => Menu<ModeSelection>("ModeSelection", "loadingIMG"));
		Host.AddScene("LevelSelection", LevelSelection);
		Host.AddScene("TimeMode", Game<GameManagerTimeMode>);
		Host.AddScene("FreeMode", Game<GameManagerFreeMode>);
		Host.AddScene("EndlessMode", Game<GameManager>);
	}

	// Plays the given seconds in frames of the given step.
	public static void Run(float seconds, float step = 0.1f)
	{
		// Frames = round(seconds / step). For example, 1.9 s at 0.1 plays 19 frames. Math.Round
		// rounds halves to even, so 0.25 s plays 2 frames, not 3. Zero or negative seconds play
		// none.
		for (int frame = (int)Math.Round(seconds / step); frame > 0; frame--)
			Host.Frame(step);
	}

	// Sets the script's public fields named in the values, as the scene's inspector does.
	static T Wire<T>(T script, Dictionary<string, object> values)
	{
		// GetFields() returns the runtime type's public fields, inherited ones included, so a
		// derived manager gets its base class's fields too. Keys with no matching field are
		// skipped, which lets one dictionary wire several scripts. A value that can't be assigned
		// to the field's type makes SetValue throw. For example, "Points" is an int and "Speed" a
		// float.
		foreach (FieldInfo field in script.GetType().GetFields())
			if (values.TryGetValue(field.Name, out object value))
				field.SetValue(script, value);
		return script;
	}

	static GameObject Obj(string name, params Type[] components)
	{
		return new GameObject(name, components);
	}

	/// <summary>
	/// Starts inactive. Job18 expects no Item-tagged object right after loading, even though the
	/// hidden CoinSet holds three coins. MagnetBar is hidden by hand later, since
	/// Magnet_LastsFifteenSecondsWhileItsBarDrains expects Find to miss it.
	/// </summary>
	static GameObject Hidden(string name, params Type[] components)
	{
		GameObject go = new GameObject(name, components);
		go.SetActive(false);
		return go;
	}

	/// <summary>
	/// The parent's position is added by hand, and rotation and scale are ignored. So position is
	/// an offset from the parent. For example, Env at z −90 under TileEnd at z 100 ends up at world
	/// z 10.
	/// </summary>
	static GameObject At(string name, Vector3 position, Transform parent = null, string tag = "Untagged")
	{
		GameObject go = new GameObject(name) { tag = tag };
		go.transform.parent = parent;
		go.transform.position = position + (parent == null ? Vector3.zero : parent.position);
		return go;
	}

	static BoxCollider Box(GameObject go, float x, float y, float z, bool trigger)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(x, y, z);
		box.isTrigger = trigger;
		return box;
	}

	static Text Label(string name) => Obj(name, typeof(Text)).GetComponent<Text>();
	/// <summary>
	/// These assets carry only a name. The tests compare names, for example a sprite's name with
	/// "Tilt".
	/// </summary>
	static Sprite Art(string name) => new Sprite { name = name };
	static AudioClip Clip(string name) => new AudioClip { name = name };
	/// <summary>
	/// The index is appended to the name: Materials("Skybox", 2) gives Skybox0 and Skybox1.
	/// </summary>
	static Material[] Materials(string name, int count) => Enumerable.Range(0, count).Select(i => new Material { name = name + i }).ToArray();
	/// <summary>
	/// Lanes 0 to 3 sit at x −4.5, −1.5, 1.5 and 4.5. Lane(0) − 3 is one lane width outside the
	/// road.
	/// </summary>
	static float Lane(int i) => -4.5f + 3 * i;

	static void Splash()
	{
		Wire(Obj("Splash").AddComponent<SplashScript>(), new() { ["Loading"] = Hidden("Loading") });
	}

	static void MainMenu()
	{
		// The AudioSource shares the script's object, so tests read its mute through the
		// "MainMenu" object.
		Wire(Obj("MainMenu", typeof(AudioSource)).AddComponent<MainMenuScript>(), new()
		{
			["LoadingScreen"] = Hidden("LoadingScreen"), ["ExitDialog"] = Hidden("ExitDialog"), ["Sound"] = Obj("Sound", typeof(Image)),
			["SoundOn"] = Art("SoundOn"), ["SoundOff"] = Art("SoundOff"),
		});
	}

	static void Menu<T>(string name, string loading) where T : Component, new()
	{
		Wire(Obj(name, typeof(AudioSource)).AddComponent<T>(), new() { [loading] = Hidden(loading) });
	}

	static void LevelSelection()
	{
		// Twenty buttons, Level1 to Level20. Each gets a Lock child at its own position, so
		// Locks[i] belongs to LevelButtons[i].
		GameObject[] buttons = Enumerable.Range(1, 20).Select(i => Obj("Level" + i, typeof(Image), typeof(Button))).ToArray();
		Wire(Obj("LevelSelection", typeof(AudioSource)).AddComponent<LevelSelection>(), new()
		{
			["LevelButtons"] = buttons, ["Locks"] = buttons.Select(b => At("Lock", Vector3.zero, b.transform)).ToArray(),
			["loadingIMG"] = Hidden("loadingIMG"),
		});
	}

	// TimeMode, FreeMode and EndlessMode: the same road, car, traffic and UI under the mode's game manager.
	static void Game<T>() where T : MonoBehaviour, new()
	{
		// The manager comes first: its Start puts the car at its start position before the car's own Start.
		GameObject manager = Obj("GameManager");
		T game = manager.AddComponent<T>();
		// Only free mode gets FreeModeScript. It is wired later from the same dictionary as the
		// manager.
		FreeModeScript free = game is GameManagerFreeMode ? manager.AddComponent<FreeModeScript>() : null;
		manager.AddComponent<AdManager>();

		GameObject coinSet = Hidden("CoinSet");
		for (int i = 0; i < 3; i++)
		{
			// Three trigger coins 2 m apart tagged Item. At Speed 40 a pulled coin moves 4 m in a
			// 0.1 s frame.
			GameObject coin = At("Coin", new Vector3(0, 0, 2 * i), coinSet.transform, "Item");
			Box(coin, 1, 1, 1, true);
			coin.AddComponent<CoinMove>().Speed = 40;
		}
		GameObject magnet = Hidden("MagnetSet");
		Box(At("Magnet", Vector3.zero, magnet.transform, "Magnet"), 1, 1, 1, true);
		// One traffic body, repeated 16 times in every tile's Vehicle list.
		GameObject vehicle = Hidden("TrafficVehicle", typeof(RaycastLeft));
		Box(vehicle, 2, 1.5f, 4, false);
		// The first call builds the hidden prefab. The second builds the live first tile, whose
		// RandomTile copies that prefab.
		GameObject tile = Tile(null, coinSet, magnet, vehicle);
		Tile(tile, coinSet, magnet, vehicle);

		// The Player tag is how CoinMove and the tests find the car. Lane(2) puts it at x 1.5.
		GameObject player = At("Player", new Vector3(Lane(2), 0, 0), null, "Player");
		Box(player, 2, 1.5f, 4, false);
		player.AddComponent<RCCCarControllerV2>();
		CarCollisionManagerTimeMode car = player.AddComponent<CarCollisionManagerTimeMode>();
		// Child order matters: 0 and 1 are the lights wired below, and 8 is the magnet collector.
		// Adding a part earlier shifts GetChild(8) here and in RoadTests.
		foreach (string part in new[] { "LeftLight", "RightLight", "WheelFL", "WheelFR", "WheelRL", "WheelRR", "Rain", "Snow", "MagnetCollector" })
			At(part, Vector3.zero, player.transform);
		// A 12 m trigger box that reaches 6 m each way. It stays off until a magnet is taken.
		Box(player.transform.GetChild(8).gameObject, 12, 2, 12, true).enabled = false;
		GameObject camera = Obj("RccCamera", typeof(AudioSource));
		camera.AddComponent<RCCCarCamera>().Vehicles = new[] { player };

		GameObject magnetBar = Obj("MagnetBar", typeof(Image));
		MagnetBar bar = magnetBar.AddComponent<MagnetBar>();
		// The bar drains its own Image. It is hidden only after these fields are set.
		bar.cooldown = magnetBar.GetComponent<Image>();
		bar.coolingDown = true;
		magnetBar.SetActive(false);

		GameObject traffic = At("TrafficCar", new Vector3(Lane(3), 0, 40));
		Box(traffic, 2, 1.5f, 4, false);
		pathFollower follower = traffic.AddComponent<pathFollower>();
		follower.speed = 10;
		// Two points on lane 3, from z 40 to 400. The car starts on the first point at 10 m/s.
		follower.path = new[] { At("PathPoint", new Vector3(Lane(3), 0, 40)).transform, At("PathPoint", new Vector3(Lane(3), 0, 400)).transform };
		traffic.AddComponent<RaycastLeft>();
		Box(At("SpeedBreaker", new Vector3(Lane(3), 0, 100), null, "SpeedBreaker"), 3, 1, 2, true);
		// Parked car at x −7.5, beside lane 0. Job19 passes it from 1.9 m to its right.
		GameObject parked = At("ParkedCar", new Vector3(Lane(0) - 3, 0, 60));
		Box(parked, 2, 1.5f, 4, false);
		parked.AddComponent<SampleCloser>();
		csr_move csr = At("csr", new Vector3(0, 20, 0)).AddComponent<csr_move>();
		csr.target = At("csrTarget", new Vector3(0, 20, 500)).transform;
		csr.speed = 5;
		// Job20 expects NewPosition to move it to z 100 by the end of the first frame.
		At("Tanker", new Vector3(Lane(0) - 3, 0, 7265)).AddComponent<NewPosition>();
		// Two trees tagged tree. Job07 expects them kept in forest and gone in desert.
		At("Tree", new Vector3(-9, 0, 20), null, "tree");
		At("Tree", new Vector3(9, 0, 40), null, "tree");
		GameObject environment = Obj("Environment", typeof(Renderer));
		environment.GetComponent<Renderer>().materials = Materials("Terrain", 5);
		GameObject road = Obj("Road", typeof(Renderer));
		road.GetComponent<Renderer>().materials = Materials("Asphalt", 2);
		Obj("instruction_text", typeof(Text));

		// One dictionary for every script below. Each takes only the keys it has fields for, so
		// they all share the same screens, labels and buttons. GameManagerScript is null unless T
		// is GameManager or a subclass.
		Dictionary<string, object> scene = new()
		{
			["FailScreen"] = Hidden("FailScreen"), ["SuccessScreen"] = Hidden("SuccessScreen"), ["PauseScreen"] = Hidden("PauseScreen"),
			["RewardAdScreen"] = Hidden("RewardAdScreen"), ["TargetPanel"] = Hidden("TargetPanel"), ["ok_btn"] = Obj("ok_btn", typeof(Button)),
			["Sound"] = Obj("Sound", typeof(Image)), ["ControlBtn"] = Obj("ControlBtn", typeof(Image)),
			["RccCamera"] = camera, ["MainEnvironment"] = environment, ["Env"] = road,
			["Levels"] = Enumerable.Range(1, 20).Select(i => Hidden("Level" + i)).ToArray(),
			["GameControls"] = Enumerable.Range(0, 6).Select(i => i < 5 ? Obj("Control" + i, typeof(Image), typeof(Button)) : Obj("SteeringWheel")).ToArray(),
			["LevelPositions"] = Enumerable.Range(0, 4).Select(i => At("LevelPosition", new Vector3(Lane(i), 0, 5))).ToArray(),
			["RainSnowlist"] = new GameObject[2],
			["SoundOn"] = Art("SoundOn"), ["SoundOff"] = Art("SoundOff"), ["Steering"] = Art("Steering"), ["Rightleft"] = Art("Rightleft"), ["Tilt"] = Art("Tilt"),
			["Skyboxes"] = Materials("Skybox", 2), ["EnvMaterial"] = Materials("EnvMaterial", 2), ["EnvMaterials"] = Materials("RoadMaterial", 3),
			["CloserViewText"] = Label("CloserViewText"), ["CoinTextComplete"] = Label("CoinTextComplete"), ["TargetText"] = Label("TargetText"),
			["TimeText"] = Label("TimeText"), ["ScoreText"] = Label("ScoreText"), ["ScoreTextFail"] = Label("ScoreTextFail"),
			["ScoreTextComplete"] = Label("ScoreTextComplete"), ["distanceText"] = Label("distanceText"),
			["distanceTextFail"] = Label("distanceTextFail"), ["distancetextComplete"] = Label("distancetextComplete"),
			["FuelBar"] = Obj("FuelBar", typeof(Image)).GetComponent<Image>(),
			["CoinEffect"] = Hidden("CoinEffect"), ["MagnetBar"] = magnetBar, ["GameManagerScript"] = game as GameManager,
			["LeftLight"] = player.transform.GetChild(0).gameObject, ["RightLight"] = player.transform.GetChild(1).gameObject,
			["CoinCollect"] = Clip("CoinCollect"), ["MagnetCollect"] = Clip("MagnetCollect"), ["FuelCollect"] = Clip("FuelCollect"),
			["Points"] = 5, ["Speed"] = 40f,
			// The managers' targets in the inspector (time mode's level 10), for the levels whose LevelIntialize sets none.
			["levelDistance"] = 10000, ["LevelPoints"] = 600, ["closerPassed"] = 10,
		};
		// The timer gets its own object and reads the same values.
		Wire(game, scene);
		Wire(car, scene);
		Wire(Obj("Timer").AddComponent<TimeManagerScript>(), scene);
		if (free != null)
			Wire(free, scene);
	}

	// A road tile 100 m long (built as the prefab when prefab is null): coin, magnet and traffic points, a
	// petrol can, and at its end the point where RandomTile puts the next tile, with the Env trigger that
	// asks for it near the tile's start.
	static GameObject Tile(GameObject prefab, GameObject coinSet, GameObject magnet, GameObject vehicle)
	{
		// The prefab is hidden so its own triggers, pickups and script stay out of play. The copy
		// is built active.
		GameObject tile = prefab == null ? Hidden("RoadTile") : Obj("RoadTile");
		GameObject end = At("TileEnd", new Vector3(0, 0, 100), tile.transform);
		// Env lies at z 10 of the tile, near its start. Driving into it asks for the next tile.
		Box(At("Env", new Vector3(0, 0, -90), end.transform, "Env"), 20, 4, 10, true);
		// The petrol trigger sits at lane 2, z 50, half a metre up.
		Box(At("Petrol", Vector3.zero, At("PetrolCan", new Vector3(Lane(2), 0.5f, 50), tile.transform).transform, "petrol"), 1, 1, 1, true);
		Wire(end.AddComponent<RandomTile>(), new()
		{
			["Tile1"] = prefab ?? tile, ["CoinSet"] = coinSet, ["magnetPrefab"] = magnet, ["Vehicle"] = Enumerable.Repeat(vehicle, 16).ToArray(),
			["coinPoints"] = Enumerable.Range(0, 4).Select(i => At("CoinPoint", new Vector3(Lane(i), 0.5f, 30 + 15 * i), tile.transform).transform).ToArray(),
			["MagnetPoints"] = new[] { At("MagnetPoint", new Vector3(Lane(1), 0.5f, 70), tile.transform).transform },
			["RandomPoints"] = new Transform[2],
			["TrafficPoints"] = Enumerable.Range(0, 16).Select(i => At("TrafficPoint", new Vector3(Lane(i % 4), 0, 6 * i + 4), tile.transform).transform).ToArray(),
		});
		return tile;
	}
}
