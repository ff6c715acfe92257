// The scenes that the scene files would hold, built in code: the menu, the title menu (Top) and the
// stages. Art and sound are blank placeholders named for what they show. A stage is one line of track
// along +x, where the player's train meets every track piece in turn.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Each registered scene name maps to a builder method that creates that scene's objects, placing
/// them in world coordinates derived from Y and Z.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Y is the height objects stand at and Z the z of the player's line; rails sit lower, at
	/// 207.9, and other lines are given as offsets such as Z + 8 or Z - 16.
	/// </summary>
	public const float Y = 208.65f, Z = 1183f;
	const int RailsLayer = 9, BodyLayer = 10;
	static bool _registered;

	public static void Register()
	{
		// The flag makes a second call do nothing, so layer names, the collision rule and scene
		// registrations are applied once.
		if (_registered) return;
		_registered = true;
		LayerMask.layerNames[RailsLayer] = "Rails";
		// Car bodies on BodyLayer ignore collisions with layer 0, the default layer; rails are
		// moved to RailsLayer, which this rule leaves alone.
		Physics.IgnoreLayerCollision(BodyLayer, 0);
		SceneManager.AddScene("Menu", Menu);
		SceneManager.AddScene("Top", Top);
		SceneManager.AddScene("Stage1", () => Stage(1));
		SceneManager.AddScene("Stage2", () => Stage(2));
	}

	// ---- building blocks
	static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent) go.transform.parent = parent.transform;
		// An inactive object makes children added under it later inactive in the hierarchy too,
		// which is how canvases such as AreaCanvas hide their images from screen.
		if (!active) go.SetActive(false);
		return go;
	}

	static GameObject At(string name, GameObject parent, float x, float y = Y, float z = Z)
	{
		GameObject go = Obj(name, parent);
		// Setting position after parenting makes x, y and z world coordinates, not offsets from
		// the parent, so children can be given the same x as their parent.
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// Sizes are the box's local x, y and z; cy lifts its centre above the object's origin.
	/// </summary>
	static GameObject Box(GameObject go, float sx, float sy, float sz, bool trigger, float cy = 0f)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(sx, sy, sz);
		box.center = new Vector3(0, cy, 0);
		box.isTrigger = trigger;
		return go;
	}

	static GameObject Trigger(string name, GameObject parent, float x, float length = 2f, float z = Z, float width = 4f)
	{
		// A trigger sits half a metre above Y, with length as its local x size and width as its
		// local z size: under an unrotated parent, Trigger(name, p, -1060f) spans x -1061 to -1059
		// and z Z - 2 to Z + 2.
		return Box(At(name, parent, x, Y + 0.5f, z), length, 2f, width, true);
	}

	static GameObject Image(string name, GameObject parent, string texture, bool active = true)
	{
		GameObject go = Obj(name, parent, active);
		// A null texture leaves the image without one, which screen prints as -.
		go.AddComponent<RawImage>().texture = texture == null ? null : new Texture2D(texture);
		return go;
	}

	static GameObject Shape(string name, GameObject parent, string material, bool active = true)
	{
		GameObject go = Obj(name, parent, active);
		go.AddComponent<Renderer>().material = new Material(material);
		return go;
	}

	static GameObject Rail(string name, GameObject parent, float from, float to, float z = Z)
	{
		// The box is centred on the midpoint with length to - from, so Rail(name, p, -1400f,
		// -880f) is 520 m long and centred at -1140; every rail carries the GD tag and the Rails
		// layer.
		GameObject rail = Box(At(name, parent, (from + to) / 2f, 207.9f, z), to - from, 0.2f, 2f, false);
		rail.tag = "GD";
		rail.layer = RailsLayer;
		return rail;
	}

	// A point's rail, shown so that `screen` tells which way the point lies.
	static GameObject PointRail(string name, GameObject parent, float from, float to, float z)
	{
		GameObject rail = Rail(name, parent, from, to, z);
		rail.AddComponent<Renderer>().material = new Material("rail");
		return rail;
	}

	// A point with its rails over from..to for route 1 (at z1) and route 2 (at z2); signals, if any, are
	// given after.
	static PointChange RoutePoint(string name, GameObject parent, float x, int id, float from, float to, float z1, float z2)
	{
		GameObject point = At(name, parent, x);
		PointChange change = point.AddComponent<PointChange>();
		change.SelectPointId = id;
		// Slot 0 is null so route numbers 1 and 2 index their rails directly; both rails cover the
		// same x range and differ only in z.
		change.PointGd = new[] { null, PointRail("GDpoint01", point, from, to, z1), PointRail("GDpoint02", point, from, to, z2) };
		// Callers that add Signals replace this empty array with one entry per signal slot.
		change.DefaultSignals = new int[0];
		return change;
	}

	static Texture2D[] Textures(int count, System.Func<int, string> name)
	{
		return Enumerable.Range(0, count).Select(i => new Texture2D(name(i))).ToArray();
	}

	static SujiApp Suji(string name, GameObject parent, int counts)
	{
		SujiApp suji = Obj(name, parent).AddComponent<SujiApp>();
		suji.Counts = counts;
		// Slot 0 stays null so digit i lives at SUJI[i]; the digit images start without textures.
		suji.SUJI = new GameObject[counts + 1];
		for (int i = 1; i <= counts; i++) suji.SUJI[i] = Image("Digit" + i, suji.gameObject, null);
		// The ten digit textures are named 0 to 9, so screen prints a number's digits as
		// themselves.
		Texture2D[] d = Textures(10, i => i.ToString());
		suji.guiTime0 = d[0]; suji.guiTime1 = d[1]; suji.guiTime2 = d[2]; suji.guiTime3 = d[3]; suji.guiTime4 = d[4];
		suji.guiTime5 = d[5]; suji.guiTime6 = d[6]; suji.guiTime7 = d[7]; suji.guiTime8 = d[8]; suji.guiTime9 = d[9];
		return suji;
	}

	static GameObject Sound(string name, GameObject parent, float length, params string[] clips)
	{
		GameObject go = Obj(name, parent);
		// The first clip goes on the AudioSource; with two or more, ChangeSound gets every clip
		// including the first, each of the given length, so BodySound plays run and holds run,
		// door-open and door-close.
		go.AddComponent<AudioSource>().clip = clips.Length > 0 ? new AudioClip(clips[0], length) : null;
		if (clips.Length > 1) go.AddComponent<ChangeSound>().Sounds = clips.Select(c => new AudioClip(c, length)).ToArray();
		return go;
	}

	// The loading screens, shared by the LoadingScene components of a scene.
	static void Loading(params GameObject[] holders)
	{
		// Each call makes one exit object and one loading canvas that every holder's LoadingScene
		// shares; the canvas's ChangeTexture has itself as its only image, with textures loading1
		// and loading2.
		GameObject exit = Obj("LoadingExit");
		GameObject load = Image("LoadingCanvas", null, null);
		ChangeTexture pictures = load.AddComponent<ChangeTexture>();
		pictures.Images = new[] { load };
		pictures.Texture = Textures(2, i => "loading" + (i + 1));
		foreach (GameObject holder in holders)
		{
			LoadingScene loading = holder.AddComponent<LoadingScene>();
			loading.ExitCanvas = exit;
			loading.LoadCanvas = load;
		}
	}

	// ---- Menu
	static void Menu()
	{
		GameObject menu = Obj("Menu");
		menu.AddComponent<AudioSource>();
		MenuController controller = menu.AddComponent<MenuController>();
		GameObject title = Obj("TitleCanvas");
		Image("Title", title, "title");
		Image("GameCenter", title, "button-gamecenter");
		Image("StartButton", title, "button-start");
		Image("CreditButton", title, "button-credit");
		GameObject list = Obj("StageCanvas");
		Image("Pre", list, "button-previous");
		Image("Next", list, "button-next");
		// Four stage slots, Stage0 to Stage3, start with no texture.
		for (int i = 0; i <= 3; i++) Image("Stage" + i, list, null);
		GameObject credit = Obj("CreditCanvas");
		Image("Credits", credit, "credits");
		controller.Canvas = new[] { title, list, credit };
		// Seven textures, stage0 to stage6, one per StageMix entry below.
		controller.Texture = Textures(7, i => "stage" + i);
		controller.Se = new AudioClip("se-button", 0.3f);
		// Stages without a scene of their own play Stage1.
		controller.StageMix = new[] { "1", "", "", "1", "1", "1", "1" };
		Loading(Obj("LoadingScene"));
	}

	// ---- Top: the older title menu
	static void Top()
	{
		GameObject top = Obj("TopMenu");
		top.AddComponent<AudioSource>();
		TopMenu menu = top.AddComponent<TopMenu>();
		GameObject title = Obj("TitleCanvas");
		Image("Title", title, "title");
		// Only TitleCanvas starts active; the area, mission, credit and help canvases are created
		// inactive, so their images stay out of screen.
		GameObject area = Obj("AreaCanvas", null, false);
		Image("Area1", area, "area1");
		GameObject missions = Obj("MissionCanvas", null, false);
		Image("Previous", missions, "button-previous");
		Image("Next", missions, "button-next");
		// Each of Mission1 to Mission4 is an inactive image with an inactive Mask child textured
		// mask.
		for (int i = 1; i <= 4; i++) Image("Mask", Image("Mission" + i, missions, null, false), "mask", false);
		GameObject credit = Obj("CreditCanvas", null, false);
		Image("Credits", credit, "credits");
		GameObject help = Obj("HelpCanvas", null, false);
		Image("Previous", help, "button-previous");
		Image("HelpPage", help, "help");
		// Canvas order is title, area, missions, credit, help; the nine textures below are
		// mission0 to mission8.
		menu.Canvas = new[] { title, area, missions, credit, help };
		menu.texture = Textures(9, i => "mission" + i);
		menu.Se = new AudioClip("se-button", 0.3f);
		Loading(Obj("LoadingScene"));
	}

	// ---- Stage
	static readonly string[] TextureNames = {
		"message-stop-at-station", "message-pass-station", "message-terminal", "tex3", "camera-train", "camera-sky",
		"accelerate-pressed", "accelerate", "brake-pressed", "brake", "back-pressed", "back", "horn", "horn-sounding",
		"point-left-on", "point-left-off", "point-right-on", "point-right-off", "car-head", "car-head-lost", "car", "car-lost",
		"car-tail", "car-tail-lost", "message-gimmick-opposition", "message-gimmick-passing", "check-stop", "check-gimmick",
		"accelerate-off", "back-off", "message-box", "tex31", "tex32", "tex33", "message-earthquake" };

	// Stage1 has the earthquake; Stage2 has the trace camera as its sky view and a stretch without rails.
	static void Stage(int number)
	{
		// Canvas
		GameObject canvas = Obj("Canvas");
		canvas.tag = "Canvas";
		ChangeTexture pictures = canvas.AddComponent<ChangeTexture>();
		// Of the 52 textures, 0 to 34 take TextureNames in order, 35 to 44 are tex35 to tex44 and
		// 45 to 51 are stage-title0 to stage-title6; index 30, for example, is message-box, the
		// one MessageBox's TextureId 30 selects.
		pictures.Texture = Textures(52, i => i < TextureNames.Length ? TextureNames[i] : i >= 45 ? "stage-title" + (i - 45) : "tex" + i);
		// Slot 0 is Picture, 1 Message0, 2 to 8 the buttons, 9 to 13 Car1 to Car5 and 19
		// StageTitle; slots 14 to 18 stay null.
		pictures.Images = new GameObject[20];
		GameObject control = Obj("Control", canvas);
		string[] buttons = { "CameraButton", "Accelerate", "Brake", "Back", "Horn", "PointLeft", "PointRight" };
		string[] faces = { "camera-sky", "accelerate", "brake", "back", "horn", "point-left-on", "point-right-off" };
		// Button i goes in slot i + 2 with the face at the same index: CameraButton in slot 2
		// shows camera-sky, PointRight in slot 8 shows point-right-off.
		for (int i = 0; i < buttons.Length; i++) pictures.Images[i + 2] = Image(buttons[i], control, faces[i]);
		GameObject message = Obj("Message", canvas);
		string[] notes = { null, "message-1", "message-overrun", "message-retry-menu", "message-choose-point", null, "message-departure-horn", "message-alert" };
		// Message0 to Message7 follow the order of notes and all start inactive; Message0 and
		// Message5 have no texture.
		GameObject[] messages = notes.Select((n, i) => Image("Message" + i, message, n, false)).ToArray();
		pictures.Images[1] = messages[0];
		// Message5 holds the Picture image in slot 0 and a close button carrying ActiveOff.
		pictures.Images[0] = Image("Picture", messages[5], null);
		Image("CloseBox", messages[5], "button-close").AddComponent<ActiveOff>();
		GameObject result = Obj("Result", canvas);
		GameObject panel = Obj("ScorePanel", result);
		Image("SkyBonus", panel, "sky-bonus");
		Image("Record", panel, "new-record", false);
		Suji("LeftTrain", panel, 1);
		Suji("TotalScore", panel, 6);
		Suji("BonusTrain", panel, 4);
		GameObject gameOver = Obj("GameOver", canvas);
		for (int i = 1; i <= 4; i++) Image("Life" + i, gameOver, "life");
		Image("Retry", gameOver, "button-retry");
		Image("Menu", gameOver, "button-menu");
		Image("Movie", gameOver, "button-movie");
		GameObject display = Obj("Display", canvas);
		Suji("Score", display, 5);
		Suji("Speed", display, 3);
		for (int i = 1; i <= 5; i++) pictures.Images[i + 8] = Image("Car" + i, display, null);
		TimeApp time = Obj("Time", display).AddComponent<TimeApp>();
		// TimeArr has seven slots with 0 null; Digit1 to Digit6 start on texture 0, and GuiTime's
		// ten textures are named 0 to 9.
		time.TimeArr = Enumerable.Range(0, 7).Select(i => i == 0 ? null : Image("Digit" + i, time.gameObject, "0")).ToArray();
		time.GuiTime = Textures(10, i => i.ToString());
		Suji("BonusScore", Obj("BonusBoard", canvas), 4);
		Image("StartSign", Obj("Start", canvas), "start");
		GameObject ready = Obj("Ready", canvas);
		// The inner Ready sits inside the outer one, so BestScore's path is
		// Canvas/Ready/Ready/BestScore.
		Suji("BestScore", Obj("Ready", ready), 6);
		pictures.Images[19] = Image("StageTitle", ready, null);

		// Game control, ads, ground
		GameObject game = Obj("GameController");
		game.tag = "GameController";
		GameController controller = game.AddComponent<GameController>();
		// Stages 0 and 3-6 play Stage1's scene; stage 3 shows its own pieces.
		controller.StageObj = number == 1 ? new[] { Stage3() } : new GameObject[0];
		controller.Messages = messages;
		controller.ColorMat = new[] { "signal-off", "signal-green", "signal-yellow", "signal-red" }.Select(n => new Material(n)).ToArray();
		controller.EarthQuake = Host.MakePrefab(Obj("EarthQuake"));
		controller.EarthQuake.AddComponent<quakeST>();
		// The GameController object and a separate LoadingScene object share one set of loading
		// screens.
		Loading(game, Obj("LoadingScene"));
		GameObject ad = Obj("Ad");
		AdMob admob = ad.AddComponent<AdMob>();
		admob.ios_Banner = "ios-banner";
		admob.ios_Interstitial = "ios-interstitial";
		ad.AddComponent<MyV4VC>();
		Obj("Chikei");

		// The player's train and the line
		GameObject train = Train("TrainRoot", -1300f, Z, 5, true);
		GameObject line = Obj("Line");
		// The player's line runs RailA1 to -880, then Point1's rails to -850, then RailA2; between
		// -145 and -115 there is no rail, and the ship section around -160 lies across that gap
		// before RailB.
		Rail("RailA1", line, -1400f, -880f);
		if (number == 2)
		{
			// The break-extend zone lets the train cross the 20 m without rails after it.
			Rail("RailA2", line, -850f, -300f);
			Rail("RailA3", line, -280f, -145f);
			// The 4 m trigger is centred at -320, 20 m before RailA2 ends, with an ExtendTime of
			// 10.
			Trigger("ExtendBreak", line, -320f, 4f).AddComponent<ExtendBreakTrain>().ExtendTime = 10f;
		}
		else Rail("RailA2", line, -850f, -145f);
		Rail("RailB", line, -115f, 150f);
		// The start station stands where the train starts, at -1300, with both stops false and no
		// StationArrival trigger.
		GameObject start = Station("StartStation", -1300f, new[] { false, false }, "始発駅", "Start", false);
		GameObject startPosition = At("StartTrainPosition", null, -1300f);
		// Rotated like the train root, so its forward direction is +x.
		startPosition.transform.rotation = Quaternion.Euler(0, 90, 0);

		GameObject box = At("MessageBox", null, -1200f);
		Box(box, 2f, 2f, 4f, true, 0.5f);
		MessageBox messageBox = box.AddComponent<MessageBox>();
		// TextureId 30 selects message-box in the canvas's texture list.
		messageBox.TextureId = 30;
		messageBox.MessTime = 3f;
		messageBox.Once = true;
		// ArmMessage sits 20 m before the box, so a train travelling +x meets it first.
		Trigger("ArmMessage", box, -1220f).AddComponent<ActiveOnOff>().Active = true;

		// Pieces start here: crossing at -1150, the checkpoint group from -1110 to -1000, field of
		// view at -1060, power at -1040 and press at -1020.
		Crossing(-1150f);
		CheckPoints(-1100f);
		Trigger("FieldView", line, -1060f).AddComponent<FieldView>().FieldOfView = 50;
		Trigger("PowerZone", line, -1040f).AddComponent<PowerTrain>().Power = 5;
		PressTrain press = Trigger("PressZone", line, -1020f).AddComponent<PressTrain>();
		press.PressPower = 3;
		press.Time = 1f;

		// Cameras: relay cameras (the sky view unless the stage traces) and the trace camera
		GameObject relay = At("ChukeiCameras", null, -1000f, 240f, Z - 60f);
		relay.tag = "ChukeiCameras";
		ChukeiCam chukei = relay.AddComponent<ChukeiCam>();
		relay.AddComponent<Camera_Distance>();
		// Slot 0 stays unused; cameras 1 to 3 stand 60 m off the line at -1200, -900 and -300,
		// each looking down at the track at its own x, and only camera 1 starts active.
		chukei.Cams = new GameObject[4];
		float[] spots = { 0f, -1200f, -900f, -300f };
		for (int i = 1; i <= 3; i++)
		{
			chukei.Cams[i] = At("RelayCam" + i, relay, spots[i], 240f, Z - 60f);
			chukei.Cams[i].AddComponent<Camera>();
			chukei.Cams[i].transform.LookAt(new Vector3(spots[i], Y, Z));
			if (i > 1) chukei.Cams[i].SetActive(false);
		}
		// Relay camera 3 also follows Train1 through TraceCamera.
		chukei.Cams[3].AddComponent<TraceCamera>().target = train.transform.Find("Train1").gameObject;
		// Each relay check comes 80 m before its camera's spot: -980 for camera 2 at -900 and -380
		// for camera 3 at -300.
		RelayCheck(-980f, relay, 2);
		RelayCheck(-380f, relay, 3);
		TraceCam trace = Trigger("TraceCam", line, -950f, 4f).AddComponent<TraceCam>();
		// The trace checkpoint is at -930, 215 high and 12 m toward +z from the line.
		trace.checkPoint = At("TracePoint", trace.gameObject, -930f, 215f, Z + 12f);
		trace.trace = true;
		trace.fieldofview = 50f;
		// TraceActive, centred at -960, is met 10 m before the TraceCam trigger at -950.
		TraceActive opener = Trigger("TraceActive", trace.gameObject, -960f).AddComponent<TraceActive>();
		opener.passActive = true;
		opener.active = true;

		Point(-880f);
		// A crossing with ComTrain1's line: the section markers show which line a train crossed last.
		GameObject cross = At("CrossPoint", null, -800f);
		// Slot 0 is null; Kugiri1 starts hidden and Kugiri2 shown.
		GameObject[] sections = { null, Shape("Kugiri1", cross, "section-1", false), Shape("Kugiri2", cross, "section-2") };
		for (int i = 1; i <= 2; i++)
		{
			// Cross1 lies on the player's line at Z and Cross2 on ComTrain1's line at Z + 8, both
			// at -800 and sharing one Kugiri array.
			CrossPoint crossing = Trigger("Cross" + i, cross, -800f, 2f, i == 1 ? Z : Z + 8f).AddComponent<CrossPoint>();
			crossing.Id = i;
			crossing.Kugiri = sections;
		}
		Station("Station1", -700f, new[] { false, true }, "中央駅", "Central", true);
		// Station2 is passed the first time the train comes, and asks for a stop after that.
		Station("Station2", -450f, new[] { false, false, true }, "北駅", "North", true);
		Ship(train);
		GameObject end = Station("EndStation", 60f, new[] { false, true }, "終着駅", "Terminal", true);

		SceneSetting setting = Obj("SceneSetting").AddComponent<SceneSetting>();
		setting.tag = "SceneSetting";
		setting.StartScore = 6000;
		setting.BonusTrainLeft = 100;
		setting.StartStation = start;
		setting.EndStation = end;
		setting.EarthQuake = number == 1;
		setting.ReadyCamSpeed = 30f;
		setting.ReadyCamPos = new Vector3(15f, 8f, 0f);
		setting.StartTrainPosition = startPosition;
		setting.BonusScore = new[] { 0, 300, 500 };
		setting.TraceCamera = number == 2;
	}

	// A train along +x: cars Train1.. with their markers, break checks and couplings.
	static GameObject Train(string name, float x, float z, int cars, bool player)
	{
		GameObject root = At(name, null, x, Y, z);
		// The root is turned 90° about y, so a car's local +z points along world +x, and cars sit
		// 12 m apart behind Train1: five cars at -1300 put Train5 at -1348.
		root.transform.rotation = Quaternion.Euler(0, 90, 0);
		if (player) root.tag = "TrainRoot";
		TrainMain main = root.AddComponent<TrainMain>();
		main.EndTrainId = cars;
		BreakJoint[] breaks = new BreakJoint[cars + 1];
		for (int i = 1; i <= cars; i++)
		{
			GameObject car = Obj("Train" + i, root);
			car.transform.localPosition = new Vector3(0, 0, -12f * (i - 1));
			car.transform.localRotation = Quaternion.identity;
			car.layer = BodyLayer;
			Box(car, 3f, 2f, 10f, false, 1f);
			car.AddComponent<Rigidbody>();
			car.AddComponent<RigidMass>().MassShift = new Vector3(0, -0.5f, 0);
			car.AddComponent<TrainStatus>().TrainId = i;
			GameObject front = Obj("Front", car);
			front.transform.localPosition = new Vector3(0, 0.5f, 5.5f);
			front.AddComponent<TrainController>();
			// Only the first car gets a front trigger, tagged Check, typed Player or ComFront.
			if (i == 1)
			{
				Box(front, 1f, 1f, 1f, true);
				front.AddComponent<PassCheckStatus>().PassCheckType = player ? Config.PassCheckType.Player : Config.PassCheckType.ComFront;
				front.tag = "Check";
			}
			// Every car gets a rear trigger 5.5 m behind its centre, typed Rear for the player and
			// ComRear otherwise.
			GameObject rear = Box(Obj("Rear", car), 1f, 1f, 1f, true);
			rear.transform.localPosition = new Vector3(0, 0.5f, -5.5f);
			rear.AddComponent<TrainController>();
			rear.AddComponent<PassCheckStatus>().PassCheckType = player ? Config.PassCheckType.Rear : Config.PassCheckType.ComRear;
			GameObject center = Obj("BodyCenterPoint", car);
			center.transform.localPosition = new Vector3(0, 1f, 0);
			breaks[i] = center.AddComponent<BreakJoint>();
			// Joint starts empty; JointFront and JointRear are filled in below as the next car is
			// built.
			breaks[i].Joint = new GameObject[0];
			GameObject blast = Obj("Exprosion", center, false);
			blast.AddComponent<ParticleEmitter>();
			blast.AddComponent<Particls1>();
			// Only the first car gets CrashCheck, holding that car's BreakJoint.
			if (i == 1) car.AddComponent<CrashCheck>().BreakJoint = breaks[1];
			if (i > 1)
			{
				GameObject joint = Obj("Joint" + (i - 1), root);
				// Each joint stands 6 m ahead of car i's centre, midway between car i's front face
				// at +5 and car i - 1's rear face at +7.
				joint.transform.localPosition = new Vector3(0, 0.5f, -12f * (i - 1) + 6f);
				joint.AddComponent<HingeJoint>();
				// One object is both car i - 1's JointRear and car i's JointFront, so the first
				// car's JointFront and the last car's JointRear stay unset.
				breaks[i - 1].JointRear = breaks[i].JointFront = joint;
			}
		}
		// Computer trains stop here, with no sounds, cameras, wheel or Buhin.
		if (!player) return root;

		GameObject train1 = root.transform.Find("Train1").gameObject;
		// Sounds are ordered body, voice, horn; Voice lists announce twice, so its ChangeSound
		// holds two clips.
		main.Sounds = new[] {
			Sound("BodySound", root, 2f, "run", "door-open", "door-close"),
			Sound("Voice", root, 3f, "announce", "announce"),
			Sound("Horn", root, 2f, "horn") };
		main.Camera = Obj("CameraBase", root);
		main.Camera.AddComponent<Camera>();
		TuibiCam cab = main.Camera.AddComponent<TuibiCam>();
		// The cab camera's TS and TG both point at Train1.
		cab.TS = cab.TG = train1;
		main.CameraGameOver = Obj("CameraGameOver", root);
		main.CameraGameOver.AddComponent<Camera>();
		main.CameraGameOver.AddComponent<GameOverCam>();
		main.CameraReady = Obj("CameraReady", root);
		main.CameraReady.AddComponent<Camera>();
		// CameraTrace gets a world position 20 m further along x, 10 m up and 20 m toward -z from
		// the root.
		main.CameraTrace = At("CameraTrace", root, x + 20f, Y + 10f, z - 20f);
		main.CameraTrace.AddComponent<Camera>();
		main.CameraTrace.AddComponent<TuibiCamTrain>().Target = train1;
		GameObject wheel = Shape("Wheel", train1, "wheel");
		wheel.AddComponent<Rigidbody>();
		wheel.AddComponent<Drive_Wheel>();
		Buhin parts = root.transform.Find("Train1/Front").gameObject.AddComponent<Buhin>();
		parts.Train1 = train1;
		parts.Cam = main.CameraTrace;
		return root;
	}

	static GameObject Signal(string name, GameObject parent, float x, float z = Z - 3f)
	{
		// A signal stands 4 m above Y, by default 3 m toward -z from the line; its lamps SIGNAL1
		// to SIGNAL3 start on signal-off, and screen finds them by these names.
		GameObject signal = At(name, parent, x, Y + 4f, z);
		SignalStatus status = signal.AddComponent<SignalStatus>();
		for (int i = 1; i <= 3; i++) Shape("SIGNAL" + i, signal, "signal-off");
		// Halo has five slots: 0 null and 1 to 4 inactive objects.
		status.Halo = new GameObject[5];
		for (int i = 1; i <= 4; i++) status.Halo[i] = Obj("Halo" + i, signal, false);
		return signal;
	}

	static GameObject Station(string name, float x, bool[] stops, string japanese, string english, bool arrival)
	{
		GameObject group = At(name, null, x);
		// Two objects are named StationCheck: this child of the group, holding StationStatus, and
		// the 40 m trigger under it, centred on the station's x.
		GameObject station = At("StationCheck", group, x);
		StationStatus status = station.AddComponent<StationStatus>();
		status.StationStop = stops;
		status.BonusScore = new[] { 0, 300, 500 };
		status.StationCheck = Trigger("StationCheck", station, x, 40f);
		status.StationCheck.AddComponent<StationCheck>();
		// The signal stands 25 m past the station, the stopper starts hidden, and StationArrival,
		// when asked for, is 80 m before.
		status.Signal = Signal("Signal", station, x + 25f);
		status.Stopper = Shape("Stopper", station, "stopper", false);
		if (arrival) Trigger("StationArrival", station, x - 80f, 4f).AddComponent<StationArrival>();
		GameObject plate = At("NamePlate", station, x, Y + 3f, Z - 5f);
		// The name texts start empty; StationName holds both names and the plate.
		Obj("JapaneseName", plate).AddComponent<TextMesh>();
		Obj("EnglishName", plate).AddComponent<TextMesh>();
		StationName names = station.AddComponent<StationName>();
		names.JapaneseName = japanese;
		names.EnglishName = english;
		names.NamePlate = new[] { plate };
		// The group is returned, so Gimmick reaches StationStatus through Find on StationCheck.
		return group;
	}

	static void Crossing(float x)
	{
		// Two barriers stand at Z - 6 and Z + 6, each with an arm, lamps in slots 1 and 2 with
		// slot 0 null, off and red lamp materials, and an inactive bell.
		GameObject crossing = At("Crossing", null, x);
		crossing.AddComponent<FumikiriStatus>();
		for (int i = 1; i <= 2; i++)
		{
			GameObject barrier = At("Fumikiri" + i, crossing, x, Y, i == 1 ? Z - 6f : Z + 6f);
			SyadanUpDown arm = Obj("syadan", barrier).AddComponent<SyadanUpDown>();
			arm.Lamp = new[] { null, Shape("Lamp1", barrier, "lamp-off"), Shape("Lamp2", barrier, "lamp-off") };
			arm.SignalMat = new[] { new Material("lamp-off"), new Material("lamp-red") };
			arm.Sound = Sound("Bell", barrier, 1f, "bell");
			arm.Sound.SetActive(false);
			// Check1 sits 10 m before the crossing and Check2 10 m after, with ColId 1 and 2.
			Trigger("Check" + i, crossing, i == 1 ? x - 10f : x + 10f).AddComponent<FumikiriCheck>().ColId = i;
		}
	}

	static void CheckPoints(float x)
	{
		GameObject scenery = At("Scenery", null, x);
		ActiveObj sections = scenery.AddComponent<ActiveObj>();
		// Slot 0 is null, Lights starts hidden and Banner shown; each Active array below has one
		// entry per slot.
		sections.ActObjs = new[] { null, Shape("Lights", scenery, "lights", false), Shape("Banner", scenery, "banner") };
		// Going +x, PassSecond at x - 10 comes before PassFirst at x + 100.
		ActiveObjOnOff second = Trigger("PassSecond", scenery, x - 10f).AddComponent<ActiveObjOnOff>();
		second.Id = 2;
		second.Active = new[] { false, true, false };
		ActiveObjOnOff first = Trigger("PassFirst", scenery, x + 100f).AddComponent<ActiveObjOnOff>();
		first.Id = 1;
		first.Active = new[] { false, false, true };

		GameObject main = At("CheckPoint", null, x + 20f);
		main.AddComponent<AudioSource>();
		CheckPoint check = main.AddComponent<CheckPoint>();
		check.Count = 2;
		// PointCount has three entries for Count 2 and hit Ids 1 and 2.
		check.PointCount = new bool[3];
		check.SE1 = new AudioClip("se-check", 0.5f);
		check.SE2 = new AudioClip("se-complete", 1f);
		check.EventChenge1 = Shape("GateClosed", main, "gate-closed");
		check.EventChenge2 = Shape("GateOpen", main, "gate-open");
		check.Event2Chenge1 = Shape("LampOff", main, "lamp-off");
		check.Event2Chenge2 = Shape("LampOn", main, "lamp-on");
		for (int i = 1; i <= 2; i++)
		{
			// CheckHit i sits at x + 20i - 30: at x = -1100 these are -1110 and -1090, the first
			// at the same x as PassSecond.
			CheckHit hit = Trigger("CheckHit" + i, main, x + i * 20f - 30f).AddComponent<CheckHit>();
			hit.MainObject = main;
			hit.Id = i;
		}
	}

	static void RelayCheck(float x, GameObject relay, int camId)
	{
		GameObject point = At("CameraCheck" + camId, null, x);
		CameraCheck check = point.AddComponent<CameraCheck>();
		check.PointSet = relay;
		check.CamId = camId;
		// Both 2 m triggers sit half a metre either side of x, so they overlap by a metre:
		// HitPoint1 spans x - 1.5 to x + 0.5.
		Trigger("HitPoint1", point, x - 0.5f).AddComponent<HitPoint>().FrontRear = 1;
		Trigger("HitPoint2", point, x + 0.5f).AddComponent<HitPoint>().FrontRear = 2;
	}

	// A point where the computer train's line (route 2, beside the player's) joins the player's (route 1).
	static void Point(float x)
	{
		// midZ is halfway between the lines, so 14 m wide triggers centred there span Z - 3 to Z +
		// 11, covering the player's line at Z and the computer line at Z + 8.
		float comZ = Z + 8f, midZ = Z + 4f;
		GameObject point = At("Point1", null, x);
		PointChange change = point.AddComponent<PointChange>();
		change.SelectPointId = 1;
		// These are plain rails, so unlike RoutePoint's they have no renderer and screen doesn't
		// list them.
		change.PointGd = new[] { null, Rail("GDpoint01", point, x, x + 30f), Rail("GDpoint02", point, x, x + 30f, comZ) };
		change.Signals = new[] { null, Signal("Signal1", point, x - 5f), Signal("Signal2", point, x - 5f, comZ + 3f) };
		change.DefaultSignals = new[] { 0, 1, 1 };
		change.DefaultRoute = 1;
		// Along x come SelectRoute at x - 30, Range from x to x + 40, ReleasePlayer at x + 32,
		// SectionEnd at x + 35 and ComLineEnd at x + 260 on the computer line.
		Trigger("SelectRoute", point, x - 30f, 2f, midZ, 14f).AddComponent<ColSelectPoint>().ColMode = 1;
		Trigger("ReleasePlayer", point, x + 32f).AddComponent<ColSelectPoint>().ColMode = 4;
		Trigger("SectionEnd", point, x + 35f, 2f, midZ, 14f).AddComponent<ColSelectPoint>().ColMode = 3;
		Trigger("Range", point, x + 20f, 40f, midZ, 14f).AddComponent<EnterRange>();
		Trigger("ComLineEnd", point, x + 260f, 2f, comZ).AddComponent<ColCompassPoint>().ColMode = 4;
		GameObject line = Obj("ComLine");
		// ComRail1 ends at x and ComRail2 starts at x + 30; GDpoint02 fills that gap at comZ.
		Rail("ComRail1", line, x - 220f, x, comZ);
		Rail("ComRail2", line, x + 30f, x + 280f, comZ);

		// ComTrain1 waits 80 m before the point, at -960 for Point(-880), and its start trigger at
		// x - 25 is a child of its root.
		GameObject com = Train("ComTrain1", x - 80f, comZ, 2, false);
		TrainMain main = com.GetComponent<TrainMain>();
		main.Route = 2;
		main.MaxSpeed = 30f;
		Trigger("StartComTrain", com, x - 25f).AddComponent<StartComTrain>();
		// The 6 m box is centred 10 m ahead of Train1's centre, covering from 2 m to 8 m ahead of
		// the car's front end.
		GameObject hit = Box(Obj("HitCheck", com.transform.Find("Train1").gameObject), 1f, 2f, 6f, true);
		hit.transform.localPosition = new Vector3(0, 0.5f, 10f);
		hit.AddComponent<HitCheck>();
	}

	// The ship section: the train stops on the pier, the ship carries it over and lands it at x = -57.
	static void Ship(GameObject train)
	{
		// The ship starts at -160, 206 high, turned like the trains, with a kinematic Rigidbody.
		GameObject ship = At("Ship", null, -160f, 206f);
		ship.transform.rotation = Quaternion.Euler(0, 90, 0);
		ship.AddComponent<Rigidbody>().isKinematic = true;
		ShipControl control = ship.AddComponent<ShipControl>();
		control.RealTrain = train;
		control.Train = Shape("ShipTrain", ship, "train-on-ship", false);
		Box(At("ShipCol", ship, -160f, 206f), 4f, 4f, 4f, true).AddComponent<ShipCol>();
		// StartCol spans -175 to -150, and its Train is the player's root.
		Trigger("StartCol", ship, -162.5f, 25f).AddComponent<StartCol>().Train = train;
		control.Target = new GameObject[3];
		// Slot 0 stays null; targets 1 and 2 lie toward +z at Z + 18 and Z + 35, both tagged
		// ShipTarget.
		control.Target[1] = Box(At("ShipTarget1", null, -145f, 206f, Z + 18f), 12f, 8f, 12f, true);
		control.Target[2] = Box(At("ShipTarget2", null, -125f, 206f, Z + 35f), 12f, 8f, 12f, true);
		control.Target[1].tag = control.Target[2].tag = "ShipTarget";
		GameObject spray = Host.MakePrefab(Obj("Spray"));
		spray.AddComponent<ParticleEmitter>();
		spray.AddComponent<Particls1>();
		Box(At("Splash", null, -150f, 206f, Z + 9f), 8f, 6f, 6f, true).AddComponent<SPlash>().SPRA = spray;
	}

	// ---- Stage 3's pieces (the group "Stage3", shown when stage 3 is played from the menu): a merging
	// point, a gimmick station of each kind, a point with reverse checks and a switch before it. Their
	// computer trains stay top-level, as the points read a train's root, and hidden until the
	// group's checkpoint at -1250 shows them.
	static GameObject Stage3()
	{
		GameObject group = Obj("Stage3");
		ActiveObj trains = Obj("ComTrains", group).AddComponent<ActiveObj>();
		// Names repeat: three trains here are called ComTrain2 and one ComTrain1 besides Point's,
		// so their screen paths and tap names don't single one out.
		trains.ActObjs = new[] { null, MergePoint(group, -840f), Gimmick(group, "Station3", -590f, Config.StationGimmickType.Passing, "西駅", "West"),
			ReversePoint(group, -370f), Gimmick(group, "Station4", -230f, Config.StationGimmickType.Opposition, "東駅", "East") };
		ActiveObjOnOff show = Trigger("ShowComTrains", trains.gameObject, -1250f).AddComponent<ActiveObjOnOff>();
		show.Id = 2;
		// Active is true for every non-null slot, giving false then four trues.
		show.Active = trains.ActObjs.Select(t => t != null).ToArray();
		// Each train starts hidden, and so does the group below.
		foreach (GameObject t in trains.ActObjs) if (t) t.SetActive(false);
		group.SetActive(false);
		return group;
	}

	// A computer train waiting on its line (route 2) at 30 km/h.
	static GameObject ComTrain(string name, float x, float z)
	{
		GameObject com = Train(name, x, z, 2, false);
		TrainMain main = com.GetComponent<TrainMain>();
		main.Route = 2;
		main.MaxSpeed = 30f;
		return com;
	}

	// The main line (1) and a side line (2) merge past x + 50. The first train in turns the other line's
	// signal red; ComTrain2, started as the player passes x - 30, is held on the side line while the
	// player is between; its front ends its run at x + 110 (DestroyComTrain removes the train holding it).
	static GameObject MergePoint(GameObject group, float x)
	{
		// The side line lies 8 m toward -z; the point's rails cover x + 10 to x + 30 on both
		// lines.
		float comZ = Z - 8f;
		PointChange change = RoutePoint("Point2", group, x, 2, x + 10f, x + 30f, Z, comZ);
		GameObject point = change.gameObject;
		change.Signals = new[] { null, Signal("Signal1", point, x - 2f), Signal("Signal2", point, x - 12f, comZ - 3f) };
		change.DefaultSignals = new[] { 0, 1, 1 };
		change.DefaultRoute = 1;
		Trigger("EnterMain", point, x + 4f).AddComponent<ColMixPoint>().ColMode = 1;
		Trigger("EnterSide", point, x - 10f, 2f, comZ).AddComponent<ColMixPoint>().ColMode = 2;
		// Merged is 12 m wide at Z - 4, spanning Z - 10 to Z + 2, so it covers both lines.
		Trigger("Merged", point, x + 50f, 2f, Z - 4f, 12f).AddComponent<ColMixPoint>().ColMode = 3;
		// SideRail1 ends and SideRail2 starts where the point's rails do, at x + 10 and x + 30.
		Rail("SideRail1", point, x - 120f, x + 10f, comZ);
		Rail("SideRail2", point, x + 30f, x + 150f, comZ);
		GameObject com = ComTrain("ComTrain2", x - 60f, comZ);
		Trigger("StartComTrain", com, x - 30f).AddComponent<StartComTrain>();
		// LineEnd and its trigger are children of the train's root, placed at x + 110 on the side
		// line: -730 for x = -840.
		Trigger("DestroyComTrain", At("LineEnd", com, x + 110f), x + 110f, 2f, comZ).AddComponent<DestroyComTrain>();
		return com;
	}

	// A gimmick station: stopping there releases ComTrain2 on the line beside it, and the station asks
	// for the normal stop once that train has come in (Opposition: its front at ColMode 1 holds it) or
	// gone by (Passing: its last car at ColMode 2, which removes it 5 s later).
	static GameObject Gimmick(GameObject group, string name, float x, Config.StationGimmickType type, string japanese, string english)
	{
		// Gimmick lines lie 16 m toward -z, beyond the 8 m of the merge and reverse sides.
		float comZ = Z - 16f;
		bool opposition = type == Config.StationGimmickType.Opposition;
		// The holder is named after the type, such as PassingGimmick.
		GameObject holder = At(type + "Gimmick", group, x);
		StationGimmick gimmick = holder.AddComponent<StationGimmick>();
		gimmick.GimmType = type;
		GameObject station = Station(name, x, new[] { false, true }, japanese, english, true);
		// Reparenting keeps the station's world position.
		station.transform.parent = holder.transform;
		// Find returns the direct child named StationCheck, the one with StationStatus, not the
		// trigger below it.
		StationStatus status = station.transform.Find("StationCheck").GetComponent<StationStatus>();
		status.StationGimmick = true;
		gimmick.StationCheck = status.StationCheck;
		gimmick.Signal = Signal("GimmickSignal", holder, x - 60f, comZ - 3f);
		// Slot 0 stays null in both; PointSelect1 starts hidden and PointSelect2 shown, PointMix1
		// shown and PointMix2 hidden.
		gimmick.PointSelect = new[] { null, Shape("PointSelect1", holder, "point-select-on", false), Shape("PointSelect2", holder, "point-select-off") };
		gimmick.PointMix1 = new[] { null, Shape("PointMix1", holder, "point-mix-straight"), Shape("PointMix2", holder, "point-mix-cross", false) };
		if (opposition)
		{
			// ComTrain2 comes to the platform over a point that it switches to its line (RevPoint).
			Rail("ComRail1", holder, x - 100f, x - 55f, comZ);
			Rail("ComRail2", holder, x - 45f, x + 150f, comZ);
			// Point5's route 1 rail lies at comZ - 4 and route 2 at comZ, bridging ComRail1 and
			// ComRail2 from x - 55 to x - 45.
			GameObject point = RoutePoint("Point5", holder, x - 50f, 5, x - 55f, x - 45f, comZ - 4f, comZ).gameObject;
			Trigger("ComEnter", point, x - 60f, 2f, comZ).AddComponent<RevPoint>().Id = 1;
		}
		else Rail("ComRail", holder, x - 80f, x + 150f, comZ);
		// Opposition's check is 20 m before the station, Passing's 70 m after.
		Trigger(opposition ? "ComArrival" : "ComPassed", holder, opposition ? x - 20f : x + 70f, 2f, comZ).AddComponent<StationGimmickCol>().ColMode = opposition ? 1 : 2;
		// The train starts at x - 70 on ComRail1 for Opposition, or at x - 10 for Passing.
		gimmick.ComTrain = ComTrain("ComTrain2", opposition ? x - 70f : x - 10f, comZ);
		return gimmick.ComTrain;
	}

	// A point that the player passes over reverse checks (RevPoint Id 1 then 2: first a fixed route,
	// then the route choice), and that ComTrain1, started as the player passes x - 50, switches to its
	// route on the side line when the player isn't on it; after it, ComTrain1's last car puts the point
	// back. A switch point (ColSelectPoint ColMode 0) before it sets ComTrain1's way over a gap.
	static GameObject ReversePoint(GameObject group, float x)
	{
		float comZ = Z - 8f;
		// Point3's rails fill x + 25 to x + 40 on both lines; its default route is 2 and its
		// default signals 0, 1, 3.
		PointChange change = RoutePoint("Point3", group, x, 3, x + 25f, x + 40f, Z, comZ);
		GameObject point = change.gameObject;
		change.Signals = new[] { null, Signal("Signal1", point, x - 8f), Signal("Signal2", point, x - 8f, comZ - 3f) };
		change.DefaultSignals = new[] { 0, 1, 3 };
		change.DefaultRoute = 2;
		int[] ids = { 1, 2, 1, 2 }, routes = { 1, 1, 0, 0 };
		for (int i = 0; i < 4; i++)
		{
			// Rev1 to Rev4 sit 4 m apart from x - 4 to x + 8, with Ids 1, 2, 1, 2 and PointIds 1,
			// 1, 0, 0.
			RevPoint rev = Trigger("Rev" + (i + 1), point, x - 4f + 4f * i).AddComponent<RevPoint>();
			rev.Id = ids[i];
			rev.PointId = routes[i];
		}
		Trigger("SelectRoute", point, x + 12f).AddComponent<ColSelectPoint>().ColMode = 1;
		Trigger("ReleaseSelect", point, x + 24f).AddComponent<ColSelectPoint>().ColMode = 2;
		// Range spans x + 15 to x + 70 and, 12 m wide at Z - 4, covers both lines.
		Trigger("Range", point, x + 42.5f, 55f, Z - 4f, 12f).AddComponent<EnterRange>();
		Trigger("ComEnter", point, x + 13f, 2f, comZ).AddComponent<RevPoint>().Id = 1;
		Trigger("ComPassed", point, x + 60f, 2f, comZ).AddComponent<ColCompassPoint>().ColMode = 1;
		Trigger("ComLineEnd", point, x + 110f, 2f, comZ).AddComponent<ColCompassPoint>().ColMode = 4;
		// The side line has gaps from x - 60 to x - 45, bridged by Point4's route 2 rail, and from
		// x + 25 to x + 40, bridged by Point3's.
		Rail("SideRail1", point, x - 300f, x - 60f, comZ);
		Rail("SideRail2", point, x - 45f, x + 25f, comZ);
		Rail("SideRail3", point, x + 40f, x + 130f, comZ);

		// Point4's route 1 rail lies 4 m further toward -z, at comZ - 4; SwitchToSide is 10 m
		// before the point.
		GameObject switchPoint = RoutePoint("Point4", group, x - 60f, 4, x - 60f, x - 45f, comZ - 4f, comZ).gameObject;
		Trigger("SwitchToSide", switchPoint, x - 70f, 2f, comZ).AddComponent<ColSelectPoint>().ColMode = 0;

		// ComTrain1 waits at x - 260, -630 for ReversePoint(-370), and its start trigger is at x -
		// 50.
		GameObject com = ComTrain("ComTrain1", x - 260f, comZ);
		Trigger("StartComTrain", com, x - 50f).AddComponent<StartComTrain>();
		return com;
	}
}
