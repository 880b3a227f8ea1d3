// The host: does Unity's and the phone's part for the engine stand-in. It builds the two scenes in
// code, wired as the editor's scenes would wire them, runs the frames and feeds the input read from
// standard input, one command a line.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using TouchScript;
using UnityEngine;

/// <summary>
/// Main reads standard input a line at a time and hands each line to Do until input ends or
/// Engine.quit is set. Start must run first: it fixes the culture, the 800x480 screen and the
/// platform, registers Harbour and Demo as levels 0 and 1, and loads one of them. Do either
/// advances time with Engine.Step or changes state that the scripts read in their next frame: the
/// mouse, the touches, a key, a message or an object's place. Harbour and Demo build their scenes
/// with the Make, Box and Stick helpers, and Show and Text print an object's components through
/// reflection.
/// </summary>
public static class Program
{
	/// <summary>
	/// Seconds per step: "wait 1" runs Math.Round(1 / 0.02) = 50 frames.
	/// </summary>
	const float Frame = 0.02f;
	/// <summary>
	/// The height the tugs and their slots start at and that each Floater is given, so they begin
	/// level with it.
	/// </summary>
	const float WaterLevel = 29.2332f;
	const string Commands = "commands: wait S | mouse X Y | press NAME | release NAME | send NAME METHOD | touch ID X Y | lift ID"
		+ " | key NAME | put NAME X Y Z [YAW] | show NAME | gui";

	public static void Main(string[] args)
	{
		// The optional argument picks the level; one that is not an integer throws here, outside
		// Do's catch.
		Start(args.Length > 0 ? int.Parse(args[0]) : 0);
		// The loop ends at the end of input or once a wait sees Engine.quit set.
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) Do(line);
	}

	/// <summary>The phone starts the game: an 800x480 Android screen and the chosen level.</summary>
	public static void Start(int level)
	{
		// Invariant culture makes float.Parse take a dot as the decimal point on any machine, and
		// keeps Show's numbers in that form.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Screen.width = 800;
		Screen.height = 480;
		Application.platform = RuntimePlatform.Android;
		Time.timeScale = 1;
		// Reset so a later Start runs again after a quit; Load clears the objects of any earlier
		// scene before building.
		Engine.quit = false;
		Engine.levels = new Action[] { Harbour, Demo };
		Engine.Load(level);
	}

	public static void Do(string line)
	{
		// Text after # is dropped and repeated spaces give no empty words: "touch 1 100 200 #
		// finger" splits into touch, 1, 100, 200.
		string[] words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		float Number(int i) => float.Parse(words[i]);
		// Named takes the first object of that name in creation order; a missing word or an
		// unknown name throws an exception that the catch below reports.
		GameObject Named(int i) => Engine.objects.First(o => o.name == words[i]);
		try
		{
			switch (words[0])
			{
				case "wait":
					for (int frames = (int)Math.Round(Number(1) / Frame); frames > 0 && !Engine.quit; frames--) Engine.Step(Frame);
					if (Engine.quit) Console.WriteLine("quit");
					break;
				case "mouse": Input.mousePosition = new Vector3(Number(1), Number(2), 0); break;
				// SendMessage does nothing while the object is inactive.
				case "press": case "release": Named(1).SendMessage("OnPress", words[0] == "press"); break;
				case "send": Named(1).SendMessage(words[2]); break;
				case "touch":
					int id = int.Parse(words[1]);
					var position = new Vector2(Number(2), Number(3));
					// An id already down moves and a new one begins, so "touch 1 10 10" then
					// "touch 1 20 20" is a press and then a drag.
					if (TouchManager.Instance.TouchPoints.Exists(t => t.Id == id)) TouchManager.Instance.MoveTouch(id, position);
					else TouchManager.Instance.BeginTouch(id, position);
					break;
				case "lift": TouchManager.Instance.EndTouch(int.Parse(words[1])); break;
				// Step clears keys at its end, so a key counts as down for the next frame only.
				case "key": Engine.keys.Add(Enum.Parse<KeyCode>(words[1])); break;
				case "put":
					Transform put = Named(1).transform;
					put.position = new Vector3(Number(2), Number(3), Number(4));
					// A yaw replaces the whole rotation with a turn about y.
					if (words.Length > 5) put.rotation = Quaternion.Euler(0, Number(5), 0);
					break;
				case "show": Show(Named(1)); break;
				case "gui":
					foreach (var (texture, rect) in Engine.drawn) Console.WriteLine($"{texture.name} {rect.x} {rect.y} {rect.width} {rect.height}");
					break;
				default: Console.WriteLine(Commands); break;
			}
		}
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException || e is InvalidOperationException)
		{
			// Only the failures filtered above are reported; any other exception ends the program.
			Console.WriteLine($"{line}: {e.Message}\n{Commands}");
		}
	}

	static void Show(GameObject o)
	{
		Console.WriteLine($"{o.name} active={o.activeSelf} position={o.transform.position} rotation={o.transform.eulerAngles}");
		// Public fields only; properties and the Transform are left out.
		foreach (Component c in o.GetComponents<Component>().Where(c => !(c is Transform)))
			Console.WriteLine("  " + c.GetType().Name + string.Concat(c.GetType().GetFields().Select(f => $" {f.Name}={Text(f.GetValue(c))}")));
	}

	/// <summary>
	/// The string case comes before IEnumerable, since a string would otherwise print as a list of
	/// chars; the tug array prints as [TouTuo0,WeiTuo1,TouTuo2,WeiTuo3].
	/// </summary>
	static string Text(object value) => value switch
	{
		null => "null",
		string s => s,
		GameObject o => o.name,
		Component c => c.gameObject.name,
		Texture t => t.name,
		IEnumerable items => "[" + string.Join(",", items.Cast<object>().Select(Text)) + "]",
		_ => value.ToString(),
	};

	static GameObject Make(string name, float x = 0, float y = 0, float z = 0, bool active = true)
	{
		var o = new GameObject(name);
		o.transform.position = new Vector3(x, y, z);
		// Inactive objects get no Start, no Update and no messages until they are set active.
		o.SetActive(active);
		return o;
	}

	static GameObject Box(GameObject o, float x, float y, float z, bool trigger = false)
	{
		Collider box = o.AddComponent<Collider>();
		box.size = new Vector3(x, y, z);
		// A trigger box reports overlaps as OnTriggerEnter; the engine only tests pairs in which
		// at least one collider is a trigger.
		box.isTrigger = trigger;
		return o;
	}

	static Texture2D Blank(string name) => new Texture2D { name = name };

	/// <summary>An on-screen stick in the bottom corner: offset.x 0 is the left one, 1 the right one.</summary>
	static TouchInput Stick(GameObject o, float offsetX)
	{
		TouchInput stick = o.AddComponent<TouchInput>();
		stick.offset = new Vector2(offsetX, 1);
		stick.backgroundSize = 160;
		stick.buttonSize = 60;
		stick.background = Blank("ring");
		stick.button = Blank("stick");
		return stick;
	}

	/// <summary>
	/// Level 0. The main camera looks down on the harbour, so screen (sx, sy) sees world x = sx - 400,
	/// z = sy - 240; the slots and tugs stand at DragShip's ShipPos.
	/// </summary>
	static void Harbour()
	{
		Console.WriteLine("level 0: harbour");
		GameObject camera = Make("Main Camera", 0, 300, 0);
		camera.transform.rotation = Quaternion.Euler(90, 0, 0);
		// Size 240 over a 480-pixel screen is 240 * 2 / 480 = 1 world unit per pixel, which gives
		// the mapping in the summary.
		camera.AddComponent<Camera>().orthographicSize = 240;

		DragShip drag = Make("DragShip").AddComponent<DragShip>();
		drag.Icon = Blank("icon");
		drag.ShipModel = Make("ShipModel");
		drag.ShipAnim = Make("ShipAnim");
		drag.animator = drag.ShipAnim.AddComponent<Animator>();
		drag.ZiMu = Make("ZiMu", active: false);
		drag.ZiMu.AddComponent<UILabel>();
		drag.ShipGoods = Box(Make("ShipGoods", 0, 0, -150), 40, 20, 120);
		drag.GangKouTarget = Box(Make("GangKouTarget", -44.7f, 0, 205.6f, false), 80, 40, 160);
		drag.FinishTarget = Box(Make("FinishTarget", 250, 0, 150, false), 160, 40, 160);
		drag.BoatingUI = Make("BoatingUI", active: false);
		drag.GoToGangKouUI = Make("GoToGangKouUI");
		drag.WinTouchJoy = Make("WinTouchJoy", active: false);
		for (int i = 0; i < 2; i++)
		{
			BoatControler controler = drag.WinTouchJoy.AddComponent<BoatControler>();
			controler.touchinput = Stick(drag.WinTouchJoy, i);
			controler.maxis = BoatControler.MAxis.Z;
			drag.boatcontroler[i] = controler;
		}

		IsInObj berth = drag.gameObject.AddComponent<IsInObj>();
		// Disabled, the engine neither starts nor updates these until a script enables them.
		berth.enabled = false;
		berth.tag = drag.ShipGoods;
		berth.area = drag.GangKouTarget;
		IsInObj1 finish = drag.gameObject.AddComponent<IsInObj1>();
		finish.enabled = false;
		finish.tag2 = drag.ShipGoods;
		finish.area = drag.FinishTarget;
		drag.gameObject.AddComponent<AndroidQuit>();

		string[] tugs = { "TouTuo0", "WeiTuo1", "TouTuo2", "WeiTuo3" };
		float[] tugX = { -332, 187, -239, 96 };
		for (int i = 0; i < 4; i++)
		{
			drag.ShipICONGroup[i] = Make("Icon" + i, active: false);
			// Each slot and its tug share a place and start inactive.
			drag.ShipPickingGroup[i] = Box(Make("Slot" + i, tugX[i], WaterLevel, -88, false), 60, 60, 60);
			drag.Ship[i] = Box(Make(tugs[i], tugX[i], WaterLevel, -88, false), 20, 10, 40);
			drag.Ship[i].AddComponent<Rigidbody>();
			Floater floater = drag.Ship[i].AddComponent<Floater>();
			floater.waterLevel = WaterLevel;
			floater.floatHeight = 2;
			floater.bounceDamp = 0.5f;
		}

		// A trigger box, so overlaps with the tugs or the goods reach it as OnTriggerEnter.
		OnColloder reef = Box(Make("Reef", -300, 0, 150), 60, 100, 60, true).AddComponent<OnColloder>();
		reef.Text = Make("ReefText", active: false);
		reef.Text.AddComponent<UILabel>().text = "reef";
		reef.ColGroup = drag.Ship.Append(drag.ShipGoods).ToArray();

		// The Camera and the UIViewport share the MapCamera object.
		UIViewport map = Make("MapCamera").AddComponent<Camera>().gameObject.AddComponent<UIViewport>();
		map.topLeft = Make("MapTopLeft", 200, 0, 200).transform;
		map.bottomRight = Make("MapBottomRight", 380, 0, 100).transform;
	}

	/// <summary>Level 1: two sticks turning and moving two cubes, and the event demo.</summary>
	static void Demo()
	{
		Console.WriteLine("level 1: demo");
		Example example = Make("Example").AddComponent<Example>();
		example.rocker1 = Stick(Make("Rocker1"), 0);
		example.rocker2 = Stick(Make("Rocker2"), 1);
		example.cube1 = Make("Cube1", -2);
		example.cube2 = Make("Cube2", 2);
		Make("EventDemo").AddComponent<EventHandlerTest>();
	}
}
