/*
 * Drives the game's scenes through Program.Do, the same text commands play/ reads, and then checks
 * scene objects looked up by name in Engine.objects. Program.Start picks a scene, and Play feeds
 * it press, mouse, release, wait, put, send, touch, lift, key and gui lines while capturing what
 * they print. Harbour adds the level's own reset and waits past the intro, so each harbour test
 * begins at the tug picker. Engine.objects, Console output, Time.timeScale and
 * Application.platform are process-wide, so each test starts its scene itself and command order
 * matters.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in is static: one scene at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each job played through the scenes that play/ builds, with play/'s own commands.</summary>
public class JobTests
{
	/// <summary>
	/// Drops Icon0 on the slot at 68,152 and Icon1 on the slot at 587,152, which yields TouTuo0 and
	/// WeiTuo1, the two tugs that open the joystick stage.
	/// </summary>
	const string TwoTugs = "press Icon0\nmouse 68 152\nrelease Icon0\npress Icon1\nmouse 587 152\nrelease Icon1";

	/// <summary>Runs play/'s commands, one a line, and returns what they printed.</summary>
	static string Play(string commands)
	{
		// A fresh writer per call makes the result hold only this batch's output. Console stays
		// redirected after return, and the next Play replaces the writer.
		var output = new StringWriter();
		Console.SetOut(output);
		// Lines run strictly in order, so a wait only advances the frames after the commands
		// before it.
		foreach (string line in commands.Split('\n')) Program.Do(line);
		return output.ToString();
	}

	/// <summary>The harbour, restarted by the game's own Reset, run until the picker is up.</summary>
	static string Harbour(string commands)
	{
		// Starting scene 0 before the reset means the commands act on a newly built harbour and
		// not on objects left by an earlier test.
		Program.Start(0);
		// The intro takes about six seconds (MovIn is 0.6 at 0.1 s and 0 after six more), so 6.12
		// s lands just after the picker appears.
		return Play("send DragShip Reset\nwait 0.02\nwait 6.1\n" + commands);
	}

	/// <summary>
	/// First throws if no object has the name; with duplicates the earliest in Engine.objects wins.
	/// </summary>
	static GameObject Named(string name) => Engine.objects.First(o => o.name == name);
	static bool Active(string name) => Named(name).activeSelf;
	static T Get<T>(string name) where T : Component => Named(name).GetComponent<T>();

	[Fact]
	public void HarbourRunsFromIntroToReload()
	{
		Program.Start(0);
		Play("send DragShip Reset\nwait 0.1");
		Assert.True(Active("ShipAnim"));
		Assert.False(Active("ShipModel"));
		Assert.Equal(0.6f, Get<Animator>("ShipAnim").parameters["MovIn"]);

		Play("wait 6");
		Assert.Equal(0f, Get<Animator>("ShipAnim").parameters["MovIn"]);
		Assert.True(Active("ShipModel") && Active("Slot3") && Active("Icon3") && Active("ZiMu"));
		Assert.Equal("把下栏中的拖船拖到蓝色或橙色区域！", Get<UILabel>("ZiMu").text);

		// While dragging, the icon is drawn 100 wide at x 18, that is the pointer's 68 minus 50,
		// so it stays centred on the pointer.
		Assert.Contains("icon 18 278 100 100", Play("press Icon0\nmouse 68 152\nwait 0.1\ngui"));
		Play("release Icon0");
		Assert.True(Active("TouTuo0"));
		Assert.False(Active("WinTouchJoy"));

		Play("press Icon1\nmouse 587 152\nrelease Icon1");
		Assert.True(Active("WeiTuo1") && Active("WinTouchJoy") && Active("GangKouTarget") && Get<IsInObj>("DragShip").enabled);
		Assert.False(Active("Slot0") || Active("Icon0"));
		Assert.Equal("用拖船把集装箱船拖入绿色区域中！", Get<UILabel>("ZiMu").text);
		BoatControler[] controlers = Named("WinTouchJoy").GetComponents<BoatControler>();
		// TouTuo0 was placed first, yet the Wei tug still drives the first controller and the Tou
		// tug the second.
		Assert.Equal(new[] { "WeiTuo1", "TouTuo0" }, controlers.Select(c => c.TargetGB.name));

		// Entering the berth snaps the ship to a fixed pose at 180°, whatever point it was put at.
		Play("put ShipGoods -40 0 200\nwait 0.1");
		Transform ship = Named("ShipGoods").transform;
		Assert.Equal(new Vector3(-44.7f, 0, 205.6f), ship.position);
		Assert.Equal(180f, ship.eulerAngles.y, 3);
		Assert.True(Active("BoatingUI"));
		Assert.False(Active("WinTouchJoy") || Active("GangKouTarget"));

		Play("wait 5");
		Assert.True(Active("WinTouchJoy") && Active("FinishTarget") && Get<IsInObj1>("DragShip").enabled);
		Assert.False(Active("BoatingUI"));

		// The fourth value is the yaw; at 90° the ship counts as turned and the exit animation
		// starts.
		Play("put ShipGoods 250 0 150 90\nwait 0.1");
		Assert.False(Active("WinTouchJoy") || Active("TouTuo0") || Active("WeiTuo1") || Active("ShipModel"));
		Assert.True(Active("ShipAnim"));
		Assert.Equal(0.6f, Get<Animator>("ShipAnim").parameters["MoveOut"]);

		// After the 6.1 s exit the level reloads, which prints its banner.
		Assert.Contains("level 0: harbour", Play("wait 6.1"));
		Assert.True(Active("ShipAnim") && !Active("WinTouchJoy"));
	}

	[Fact]
	public void PlacementNeedsASlotAndGivesTheTouTugToControler1()
	{
		// 400,400 lies over no slot, so releasing there leaves every tug hidden.
		Harbour("press Icon0\nmouse 400 400\nrelease Icon0");
		Assert.DoesNotContain(Engine.objects, o => o.name.Contains("Tuo") && o.activeSelf);

		// Icon1 is released with the pointer still over the slot Icon3 filled, and WinTouchJoy
		// staying off shows that drop gave no second tug.
		Play("press Icon3\nmouse 496 152\nrelease Icon3\npress Icon1\nrelease Icon1");
		Assert.False(Active("WinTouchJoy"));
		Play("press Icon2\nmouse 161 152\nrelease Icon2");
		BoatControler[] controlers = Named("WinTouchJoy").GetComponents<BoatControler>();
		Assert.Equal(new[] { "WeiTuo3", "TouTuo2" }, controlers.Select(c => c.TargetGB.name));
	}

	[Fact]
	public void SkipButtonWaitsForTwoTugsThenOpensTheFinish()
	{
		// With only one tug the skip command shows the hint UI and leaves the ship model at the
		// origin.
		Harbour("press Icon2\nmouse 161 152\nrelease Icon2\nsend DragShip GoToGangKou");
		Assert.True(Active("GoToGangKouUI"));
		Assert.False(Active("FinishTarget"));
		Assert.Equal(Vector3.zero, Named("ShipModel").transform.position);

		// After the second tug, skipping sets both tugs and the ship to fixed poses; WeiTuo3's put
		// position is overridden.
		Play("press Icon3\nmouse 496 152\nrelease Icon3\nput WeiTuo3 0 29 0\nsend DragShip GoToGangKou");
		Assert.Equal(new Vector3(-239, 29.2332f, -88), Named("TouTuo2").transform.position);
		Assert.Equal(new Vector3(96, 29.2332f, -88), Named("WeiTuo3").transform.position);
		Assert.Equal(270f, Named("WeiTuo3").transform.eulerAngles.y, 0);
		Assert.Equal(new Vector3(-53.7f, 38.05f, -147.4f), Named("ShipModel").transform.position);
		Assert.True(Active("FinishTarget") && Get<IsInObj1>("DragShip").enabled);
		Assert.False(Active("GoToGangKouUI") || Active("GangKouTarget") || Get<IsInObj>("DragShip").enabled);
	}

	[Fact]
	public void FinishNeedsTheShipTurned()
	{
		// At the finish spot a yaw of 0 does not end the level; -70 does.
		Harbour(TwoTugs + "\nsend DragShip GoToGangKou\nput ShipGoods 250 0 150 0\nwait 0.1");
		Assert.False(Active("ShipAnim"));
		Assert.True(Active("WinTouchJoy"));

		Play("put ShipGoods 250 0 150 -70\nwait 0.1");
		Assert.True(Active("ShipAnim"));
		Assert.False(Active("WinTouchJoy"));
	}

	[Fact]
	public void CaptionHidesFiveSecondsAfterItShows()
	{
		// The caption reappears on the second drop at 3 s, is still up 3 s later and is gone by
		// 5.1 s.
		Harbour("wait 3\n" + TwoTugs + "\nwait 3");
		Assert.True(Active("ZiMu"));
		Assert.Equal("用拖船把集装箱船拖入绿色区域中！", Get<UILabel>("ZiMu").text);
		Play("wait 2.1");
		Assert.False(Active("ZiMu"));
	}

	[Fact]
	public void StickFollowsATouchThatBeginsInItsRing()
	{
		Program.Start(1);
		TouchInput left = Get<TouchInput>("Rocker1");
		// Scene 1 holds the two sticks; one second lets the scene settle before the touch.
		string drawn = Play("wait 1\ntouch 1 120 40\nwait 0.1\ngui");
		Assert.Equal(0.5f, left.GetAxis(TouchAxes.Horizontal), 3);
		Assert.Equal(0.5f, left.GetAxis(TouchAxes.Vertical), 3);
		// The stick centre 120,440 is 40 off the ring centre 80,400 on each axis, half the 80
		// radius, hence 0.5 and 0.5.
		Assert.Contains("ring 0 320 160 160\nstick 90 410 60 60\n", drawn);

		// 480,80 lies far right of the centre at its height, so the horizontal axis clamps to 1
		// and the vertical reads 0.
		Play("touch 1 480 80\nwait 0.1");
		Assert.Equal(1f, left.GetAxis(TouchAxes.Horizontal), 3);
		Assert.Equal(0f, left.GetAxis(TouchAxes.Vertical), 3);

		// Lifting the finger recentres the stick at 50,370 (ring centre minus 30) and zeroes the
		// axes.
		Assert.Contains("stick 50 370 60 60", Play("lift 1\nwait 0.1\ngui"));
		Assert.Equal(0f, left.GetAxis(TouchAxes.Horizontal));

		// A touch that begins outside both rings drives neither stick, even when dragged into the
		// left ring.
		Play("touch 2 400 300\nwait 0.1\ntouch 2 100 80\nwait 0.1\nlift 2");
		Assert.Equal(0f, left.GetAxis(TouchAxes.Horizontal));
		Assert.Equal(0f, Get<TouchInput>("Rocker2").GetAxis(TouchAxes.Horizontal));
	}

	[Fact]
	public void StickSteersItsTug()
	{
		// Holding 0.5,0.5 for a second moves WeiTuo1 about 10 along z and turns it about 10°,
		// while TouTuo0 stays at its z of -88.
		Harbour(TwoTugs + "\nwait 0.1\ntouch 5 120 40\nwait 1\nlift 5\nwait 0.1");
		Transform tug = Named("WeiTuo1").transform;
		Assert.InRange(tug.position.z, -88 + 9.5f, -88 + 10.1f);
		Assert.Equal(187f, tug.position.x, 3);
		Assert.InRange(tug.eulerAngles.y, 9.5f, 10.1f);
		Assert.Equal(-88f, Named("TouTuo0").transform.position.z);
	}

	[Fact]
	public void DemoSticksMoveTheirOwnCubes()
	{
		Program.Start(1);
		// 760,40 falls in the right stick, so only Cube2 moves and turns.
		Play("wait 1\ntouch 6 760 40\nwait 1\nlift 6\nwait 0.1");
		Transform cube1 = Named("Cube1").transform, cube2 = Named("Cube2").transform;
		Assert.Equal(new Vector3(-2, 0, 0), cube1.position);
		Assert.Equal(0f, cube1.eulerAngles.y);
		Assert.InRange(cube2.position.z, 0.2f, 0.3f);
		Assert.InRange(cube2.eulerAngles.y, 20f, 30f);
	}

	[Fact]
	public void TugFloatsAtItsWaterLevel()
	{
		// Dropped from y 40, the tug settles at its float height with vertical speed near zero
		// after ten seconds.
		Harbour("press Icon0\nmouse 68 152\nrelease Icon0\nput TouTuo0 -332 40 -88\nwait 10");
		Assert.Equal(29.2332f, Named("TouTuo0").transform.position.y, 1);
		Assert.Equal(0f, Get<Rigidbody>("TouTuo0").velocity.y, 1);
	}

	[Fact]
	public void ReefFreezesTheGameUntilTheRestart()
	{
		// Only the ship triggers the reef; a slot put at the same point does not.
		Harbour("put Slot0 -300 0 150\nwait 0.1");
		Assert.False(Active("ReefText"));
		Assert.Equal(1f, Time.timeScale);

		Play("put ShipGoods -300 0 150\nwait 0.1");
		Assert.True(Active("ReefText"));
		Assert.Equal(0f, Time.timeScale);

		// Reset puts Time.timeScale back to 1, which later tests rely on.
		Play("send DragShip Reset\nwait 0.1");
		Assert.False(Active("ReefText"));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void BackKeyQuitsOnAndroidOnly()
	{
		Program.Start(0);
		// The platform setting stays for later tests.
		Application.platform = RuntimePlatform.LinuxPlayer;
		Assert.DoesNotContain("quit", Play("key Escape\nwait 0.1"));
		Application.platform = RuntimePlatform.Android;
		Assert.Contains("quit", Play("key Escape\nwait 0.1"));
	}

	[Fact]
	public void ViewportFollowsItsCorners()
	{
		Program.Start(0);
		Play("put MapBottomRight 300 0 0\nwait 0.1");
		Camera map = Get<Camera>("MapCamera");
		Assert.Equal(0.75f, map.rect.x, 3);
		Assert.Equal(0.5f, map.rect.y, 3);
		Assert.Equal(0.125f, map.rect.width, 3);
		Assert.Equal(0.4167f, map.rect.height, 3);
		// The orthographic size follows the viewport height.
		Assert.Equal(0.4167f, map.orthographicSize, 3);
	}

	[Fact]
	public void EventDemoLogsTheCaughtEvent()
	{
		Program.Start(1);
		// The event demo logs its caught event within the first frames of scene 1.
		Assert.Contains("CatchEvent__EventSource_____触发事件", Play("wait 0.02"));
	}

	[Fact]
	public void TouchPointListKeepsTheFirstPoint()
	{
		var list = new TouchPointList();
		var go = new GameObject("finger");
		var first = new TouchScript.TouchPoint(1, new Vector2());
		list.Add(go, first);
		list.Add(go, new TouchScript.TouchPoint(2, new Vector2()));
		// Reads the private points map by reflection to see which TouchPoint a second Add for the
		// same object left in place.
		var points = (Dictionary<GameObject, TouchScript.TouchPoint>)typeof(TouchPointList)
			.GetField("points", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(list);
		Assert.Same(first, points[go]);
	}
}
