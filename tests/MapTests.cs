/*
 * Drives the world map scene and checks how armies are placed around their buildings and how
 * clicks move the player's army, routing by path points and refusing walls and mountains. It also
 * covers clicks near units or armies that open menus, bots chasing, idling and hiding, fights
 * started by the player or between bots, the following camera, the army panel, equipping and
 * gizmos. Armies are the sc_global_unit components on the transforms in Game.unit, looked up by
 * name. Clicks use GUI coordinates, so world points are first projected through the main camera.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MapTests : SceneTest
{
	/// <summary>
	/// The map's game script sits on GlobalGame and is found again on each access.
	/// </summary>
	static sc_global_game Game => Find<sc_global_game>("GlobalGame");

	/// <summary>
	/// First throws when no army has that name, so an army that has been removed must not be looked
	/// up.
	/// </summary>
	static sc_global_unit Army(string name) => Game.unit.Select(t => t.GetComponent<sc_global_unit>()).First(u => u.name == name);

	static void ClickAt(Vector3 point, int frames)
	{
		// WorldToScreenPoint measures y from the bottom, while clicks use GUI coordinates measured
		// from the top, hence the flip.
		Vector3 s = Camera.main.WorldToScreenPoint(point);
		Click(s.x, Screen.height - s.y, frames);
	}

	// The map without the bandits, who would otherwise reach the player within 3 s.
	static sc_global_unit LoadCalm()
	{
		Load("map", 2);
		Transform bandits = Army("Bandits").transform;
		// The army is taken out of Game.unit as well as destroyed, so later lookups and scans of
		// that list do not reach it.
		Game.unit.Remove(bandits);
		Object.Destroy(bandits.gameObject);
		return Army("Knights");
	}

	[Fact]
	public void Start_PlacesArmiesWithSplitTroopsAndLabels()
	{
		Load("map", 2);
		sc_global_unit knights = Army("Knights");
		Assert.True(knights.player);
		// The player's army starts at the origin and is the target of the camera, the player
		// script and the GUI.
		Assert.Equal(Vector3.zero, knights.transform.position);
		Assert.Same(knights.transform, Find<sc_global_camera>("Camera").target);
		Assert.Same(knights.transform, Find<sc_global_player>("GlobalGame").player);
		Assert.Same(knights, Find<sc_gui>("GUI").script_unit);
		// Two troop types of 10 make 20. Expected power is 30 for the knights and 32 for the
		// Northmen's 16.
		Assert.Equal(new[] { 10, 10 }, knights.unit.Select(u => u.count));
		Assert.Equal((20, 30), (knights.unit_count, knights.power));
		Assert.Equal((16, 32), (Army("Northmen").unit_count, Army("Northmen").power));
		Assert.Equal(4, Game.unit.Count(t => t.GetComponent<sc_global_move>()));
		foreach (string name in new[] { "Bandits", "Northmen", "Southmen" })
		{
			sc_global_unit bot = Army(name);
			// Each bot army starts within 10 units on x and on z of its home building and has a
			// name-count label.
			Vector3 d = bot.transform.position - Game.buildings[bot.home].position;
			Assert.True(bot.GetComponent<sc_global_bot>() && d.x * d.x <= 100 && d.z * d.z <= 100);
			Assert.Contains(Host.drawn, l => l.Contains($"\"{name}-{bot.unit_count}\""));
		}
		Assert.Contains("Label (640, 325, 100, 100) \"Knights-20\" RGBA(0, 0, 0, 1)", Host.drawn);
	}

	[Fact]
	public void ClickGround_SendsArmyThereAtSizeSpeedWithMarker()
	{
		sc_global_unit knights = LoadCalm();
		sc_global_move move = knights.GetComponent<sc_global_move>();
		Vector3 point = new Vector3(-8, 0, -6);
		ClickAt(point, 30);
		// With 20 troops the speed is 10 / (1 + 20/200), about 9.09 per second. So after 30
		// frames, half a second, the army is about 4.55 from the origin; larger armies move
		// slower.
		Assert.True(Vector3.Distance(point, move.target_position) < 0.01f);
		Assert.Equal(10 / (1 + 20 / 200f) / 2, knights.transform.position.magnitude, 3);
		Assert.Contains(Host.drawn, l => l.StartsWith("DrawTexture") && l.Contains("\"marker\""));
		// After 90 frames in all, the army has arrived and stopped, and the marker is no longer
		// drawn.
		Host.Frames(60);
		Assert.False(move.move);
		Assert.True(Vector3.Distance(point, knights.transform.position) < 0.01f);
		Assert.DoesNotContain(Host.drawn, l => l.Contains("\"marker\""));
	}

	[Fact]
	public void ClickBeyondWall_GoesRoundByPathPoints()
	{
		sc_global_unit knights = LoadCalm();
		Vector3 goal = new Vector3(-27, 0, 60);
		ClickAt(goal, 1);
		// The click logs cango and picks a waypoint within 1.5 of (-25, 0, 38).
		Assert.Contains("cango", Host.log);
		Vector3 via = Get<Vector3>(knights.GetComponent<sc_global_move>(), "point_position");
		Assert.True(Vector3.Distance(via, new Vector3(-25, 0, 38)) < 1.5f);
		// Each of the 500 frames checks that the army never enters the wall band (z between 28 and
		// 32, x above -16), and it still ends at the goal.
		for (int i = 0; i < 500; i++)
		{
			Host.Frame();
			Vector3 p = knights.transform.position;
			Assert.False(p.z > 28 && p.z < 32 && p.x > -16);
		}
		Assert.True(Vector3.Distance(goal, knights.transform.position) < 0.01f);
	}

	[Fact]
	public void ClickBeyondWall_NoPathPointNear_GoesStraight()
	{
		sc_global_unit knights = LoadCalm();
		// With no path points the army heads straight for the goal and still arrives within 500
		// frames.
		Game.path.Clear();
		Vector3 goal = new Vector3(-27, 0, 60);
		ClickAt(goal, 500);
		Assert.True(Vector3.Distance(goal, knights.transform.position) < 0.01f);
	}

	[Fact]
	public void Click_OnMountainWallTopOrBottomTenth_MovesNothing()
	{
		sc_global_unit knights = LoadCalm();
		sc_global_move move = knights.GetComponent<sc_global_move>();
		ClickAt(new Vector3(0, 20, 30), 1);
		Click(640, 700, 1);
		// Moving the army and waiting 120 frames lets the camera follow it before the clicks near
		// the mountain at x 40.
		knights.transform.position = new Vector3(40, 0, -20);
		Host.Frames(120);
		// A click on the mountain at height 10 leaves the army still and in place, while ground at
		// (30, 0, -10) starts a move.
		ClickAt(new Vector3(40, 10, -30), 1);
		Assert.False(move.move);
		Assert.Equal(new Vector3(40, 0, -20), knights.transform.position);
		ClickAt(new Vector3(30, 0, -10), 1);
		Assert.True(move.move);
	}

	[Fact]
	public void ClickNearUnit_CountsWithinThreePlusItsScale()
	{
		sc_global_unit knights = LoadCalm();
		// The castle is building 1. The same click point is out of reach at the castle's starting
		// scale but within three plus a scale of 2. At that scale the click pauses the map and the
		// castle becomes the GUI's unit2.
		sc_global_unit castle = Game.buildings[1].GetComponent<sc_global_unit>();
		ClickAt(new Vector3(18, 0, -4.5f), 1);
		Assert.False(Game.pause);
		Assert.True(knights.GetComponent<sc_global_move>().move);
		castle.scale = 2;
		ClickAt(new Vector3(18, 0, -4.5f), 1);
		Assert.True(Game.pause);
		Assert.Same(castle.transform, Get<Transform>(Find<sc_gui>("GUI"), "unit2"));
	}

	[Fact]
	public void ClickNearArmy_OpensApproachMenuAndGoSendsArmy()
	{
		Load("map", 2);
		Transform castle = Game.buildings[1];
		sc_global_unit bandits = Army("Bandits");
		// The bandits' bot is switched off and they hide in the castle, so the menu lists the
		// knights, the castle and the bandits inside it.
		bandits.GetComponent<sc_global_bot>().enabled = false;
		bandits.GetComponent<sc_global_move>().Hide(true, castle);
		ClickAt(castle.position + new Vector3(0, 0, -2), 1);
		Assert.True(Game.pause);
		Assert.Same(Army("Knights").transform, Get<Transform>(Find<sc_gui>("GUI"), "unit1"));
		foreach (string text in new[] { "Knights (20)", "Castle (0)", "Bandits (12)", "Go" })
			Assert.Contains(Host.drawn, l => l.Contains($"\"{text}\""));
		// (464, 684) is the Go button. It unpauses and sends the knights off with the castle as
		// their target.
		Click(464, 684, 1);
		sc_global_move move = Army("Knights").GetComponent<sc_global_move>();
		Assert.False(Game.pause);
		Assert.True(move.move);
		Assert.Same(castle, move.target);
	}

	[Fact]
	public void EnemyReachesPlayer_OpensBattleMenuWithBothSides()
	{
		// Within 170 frames the bandits reach the knights and stop one unit away on the +x side.
		// The fight lists 12 bandits, then 20 knights.
		Load("map", 170);
		Assert.True(Game.pause);
		Assert.Equal(new[] { 12, 20 }, Find<sc_fight>("Fight").unit.Select(s => s.count));
		Vector3 stop = Army("Bandits").transform.position;
		Assert.True(stop.x > 0);
		Assert.Equal(1, Vector3.Distance(stop, Army("Knights").transform.position), 3);
		foreach (string text in new[] { "Bandits (12)", "Knights (20)", "Level 1", "Close" })
			Assert.Contains(Host.drawn, l => l.Contains($"\"{text}\""));
		// Close at (784, 684) unpauses the map. After home is loaded, sc_game sees the same two
		// sides.
		Click(784, 684, 1);
		Assert.False(Game.pause);
		Application.LoadLevel("home");
		Host.Frames(3);
		Assert.Equal(new[] { 12, 20 }, Find<sc_game>("Game").script_fight.unit.Select(s => s.count));
	}

	[Fact]
	public void PlayerClash_JoinsClanArmiesWithin30OfAttackerAndTakesTargetLevel()
	{
		Load("map", 2);
		sc_global_unit knights = Army("Knights"), bandits = Army("Bandits"), north = Army("Northmen"), south = Army("Southmen");
		// The Northmen, moved into the player's clan at distance 29, are within 30 of the attacker
		// and join: 20 + 16 = 36. The Southmen, in the bandits' clan at distance √(900 + 100) ≈
		// 31.6, stay out, so the defenders stay at 12.
		north.clan = 0;
		north.transform.position = new Vector3(0, 0, 29);
		south.clan = 1;
		south.transform.position = new Vector3(30, 0, -10);
		bandits.level = 3;
		Game.HitUnit(knights.transform, bandits.transform);
		List<ClassFightUnit> sides = Find<sc_fight>("Fight").unit;
		Assert.Equal(new[] { 36, 12 }, sides.Select(s => s.count));
		Assert.Equal(4, sides[0].unit.Count);
		Assert.Equal(3, Find<sc_gui>("GUI").level);
		Assert.True(Game.pause);
	}

	[Fact]
	public void TroopSplit_DropsRemainderAndNoTypesGiveNoTroops()
	{
		Host.Load("map");
		sc_info info = Find<sc_info>("Info");
		// 14 troops over three types gives 4 each and drops the remainder of 2. The Southmen, with
		// no types, get no troops and zero power.
		info.clan[1].global_units[0].units = new[] { 0, 1, 2 };
		info.clan[1].global_units[0].max_units = 14;
		info.clan[3].global_units[0].units = new int[0];
		Host.Frames(2);
		Assert.Equal(new[] { 4, 4, 4 }, Army("Bandits").unit.Select(u => u.count));
		Assert.Equal((12, 24), (Army("Bandits").unit_count, Army("Bandits").power));
		Assert.Equal((0, 0), (Army("Southmen").unit_count, Army("Southmen").power));
	}

	[Fact]
	public void Bots_ChaseNearestEnemyArmyFromOneSecond()
	{
		// At 50 frames the bandits have not moved; by 70 frames each bot army targets its nearest
		// enemy army.
		Load("map", 50);
		Assert.False(Army("Bandits").GetComponent<sc_global_move>().move);
		Host.Frames(20);
		Assert.Same(Army("Knights").transform, Army("Bandits").GetComponent<sc_global_move>().target);
		Assert.Same(Army("Southmen").transform, Army("Northmen").GetComponent<sc_global_move>().target);
		Assert.Same(Army("Northmen").transform, Army("Southmen").GetComponent<sc_global_move>().target);
	}

	[Fact]
	public void BotIdle_WandersInHomePlaceOrGoesHomeToHide()
	{
		Load("map", 2);
		Find<sc_info>("Info").clan[1].enemy.Clear();
		sc_global_unit bandits = Army("Bandits"), castle = Game.buildings[1].GetComponent<sc_global_unit>();
		sc_global_bot bot = bandits.GetComponent<sc_global_bot>();
		sc_global_move move = bandits.GetComponent<sc_global_move>();
		// Seeds Random and sets move_timer past its limit, so the next frame makes a new idle
		// choice from that seed.
		void Decide(int seed)
		{
			Random.seed = seed;
			bot.Set("move_timer", 20f);
			Host.Frame();
		}
		// Seed 1 waits and draws a new limit of 5 to 10. Seed 0 heads to the castle, is hidden
		// there after 90 frames and joins its friend list. A second seed 0 keeps it hidden.
		Decide(1);
		Assert.False(move.move);
		Assert.InRange(Get<float>(bot, "move_timer_max"), 5f, 10f);
		Decide(0);
		Assert.Same(castle.transform, move.target);
		Host.Frames(90);
		Assert.True(bandits.hide);
		Assert.Equal(new[] { bandits.transform }, castle.friend);
		Decide(0);
		Assert.True(bandits.hide);
		// Seed 5 leaves the castle and wanders to a point within 8 on x and 6 on z of (18, 0, -8).
		Decide(5);
		Vector3 d = move.target_position - new Vector3(18, 0, -8);
		Assert.False(bandits.hide);
		Assert.Empty(castle.friend);
		Assert.True(move.move && d.x * d.x <= 64 && d.z * d.z <= 36);
	}

	[Fact]
	public void BotArmiesMeet_StartMapFightDrawnWithBothSides()
	{
		// By 130 frames the Northmen and Southmen have met and share one fight, placed at the
		// first unit of its first side. The VS panel replaces their army labels.
		Load("map", 130);
		sc_global_unit north = Army("Northmen"), south = Army("Southmen");
		sc_global_fight fight = north.fight.GetComponent<sc_global_fight>();
		Assert.Same(north.fight, south.fight);
		Assert.Equal(new[] { north.transform, south.transform }, fight.units1.Concat(fight.units2).OrderBy(t => t.GetComponent<sc_global_unit>().clan));
		Assert.Equal(fight.units1[0].position, fight.transform.position);
		foreach (string text in new[] { "Northmen (16)", "VS", "Southmen (10)", "fight" })
			Assert.Contains(Host.drawn, l => l.Contains($"\"{text}\""));
		Assert.DoesNotContain(Host.drawn, l => l.Contains("\"Northmen-16\""));
	}

	[Fact]
	public void BotClash_HidesInBuildingElseFightsAndLaterAttackerJoinsItsClan()
	{
		Load("map", 2);
		sc_global_unit bandits = Army("Bandits"), north = Army("Northmen"), south = Army("Southmen");
		// The fight is placed at the attacker's position. The Northmen, moved into the bandits'
		// clan, join the bandits' side when they hit the Southmen.
		Game.HitUnit(south.transform, bandits.transform);
		sc_global_fight fight = bandits.fight.GetComponent<sc_global_fight>();
		Assert.Equal(south.transform.position, fight.transform.position);
		north.clan = 1;
		Game.HitUnit(north.transform, south.transform);
		Assert.Same(bandits.fight, north.fight);
		Assert.Equal(new[] { south.transform }, fight.units1);
		Assert.Equal(new[] { bandits.transform, north.transform }, fight.units2);
		// A copy of the bandits, given the Southmen's clan and no fight, joins the Southmen's side
		// when it attacks.
		sc_global_unit extra = ((Transform)Object.Instantiate(bandits.transform)).GetComponent<sc_global_unit>();
		extra.clan = south.clan;
		extra.fight = null;
		Game.HitUnit(extra.transform, bandits.transform);
		Assert.Equal(new[] { south.transform, extra.transform }, fight.units1);
		Transform castle = Game.buildings[2];
		// Hitting a building hides the Northmen inside it instead: the army is disabled, its icon
		// hidden, and it is listed among the castle's friends.
		Game.HitUnit(north.transform, castle);
		Assert.True(north.hide && !north.enabled);
		Assert.False(north.transform.FindChild("Icon1(Clone)").gameObject.activeSelf);
		Assert.Contains(north.transform, castle.GetComponent<sc_global_unit>().friend);
	}

	[Fact]
	public void CameraRig_FollowsArmyAndZoomsOneUnitPerWheelFrame()
	{
		sc_global_unit knights = LoadCalm();
		Transform rig = GameObject.Find("Camera").transform;
		sc_global_camera script = rig.GetComponent<sc_global_camera>();
		// One frame moves the rig a sixth of the way: (12, 0, 6) / 6 = (2, 0, 1). 120 frames close
		// the gap.
		knights.transform.position = new Vector3(12, 0, 6);
		Host.Frame();
		Assert.True(Vector3.Distance(new Vector3(2, 0, 1), rig.position) < 0.01f);
		// A wheel of 3 brings the distance to -39 and one of -0.1 takes it back to -40, so each
		// step is one unit whatever the wheel's size. The main camera's local z follows.
		Host.Scroll(3);
		Host.Frames(120);
		Assert.True(Vector3.Distance(knights.transform.position, rig.position) < 0.01f);
		Assert.Equal(-39f, script.distance);
		Assert.Equal(-39f, GameObject.Find("Main Camera").transform.localPosition.z, 2);
		Host.Scroll(-0.1f);
		Host.Frame();
		Assert.Equal(-40f, script.distance);
	}

	[Fact]
	public void ArmyPanel_ClickOnRowSelectsTroopForBodyAndEquipment()
	{
		sc_global_unit knights = LoadCalm();
		// With one Guard the panel shows two rows 90 pixels apart, the selected first row in
		// yellow. y 240 falls in the second row (198 to 288), which selects Guard for the body
		// screen and the equipment panel.
		knights.unit[1].count = 1;
		Host.Frame();
		Assert.Contains("Button (878, 108, 315, 90) \"\" RGBA(1, 0.92, 0.02, 1)", Host.drawn);
		Assert.Contains(Host.drawn, l => l.Contains("\"Swordsman(10)\""));
		Assert.Contains(Host.drawn, l => l.Contains("\"Guard\""));
		Click(1000, 240, 2);
		ClassGlobalUnit guard = Find<sc_info>("Info").clan[0].units[1];
		Assert.Equal(1, Find<sc_gui>("GUI").unit_select);
		Assert.Contains("Button (878, 198, 315, 90) \"\" RGBA(1, 0.92, 0.02, 1)", Host.drawn);
		Assert.Same(guard, Find<sc_body_screen>("BodyScreen").unit);
		Assert.NotNull(GameObject.Find("Guard"));
		Assert.Same(guard, Find<sc_man_inventory>("ManInventory").unit);
	}

	[Fact]
	public void Equip_ItemGoesToSlotOfItsTypeAndSwapsBack()
	{
		sc_global_unit knights = LoadCalm();
		// A click in the list selects an item, and the slot at (568, 72) is marked. Clicking the
		// slot below leaves it empty, while the matching slot takes 12.
		knights.inventory.Add(50);
		ClassGlobalUnit swordsman = Find<sc_info>("Info").clan[0].units[0];
		Click(58, 284, 2);
		Assert.Contains("DrawTexture (568, 72, 72, 72) \"slot_select\" RGBA(1, 1, 1, 1)", Host.drawn);
		Click(604, 180, 1);
		Assert.Equal(0, swordsman.armor[1].value[0]);
		Click(604, 108, 1);
		Assert.Equal(12, swordsman.armor[0].value[0]);
		Assert.Equal(new[] { 150, 231, 402, 586, 50 }, knights.inventory);
		Assert.Contains("DrawTexture (568, 72, 72, 72) \"obj12\" RGBA(1, 1, 1, 1)", Host.drawn);
		// Selecting 50 and clicking the same slot swaps the items: 50 goes on and 12 returns to
		// the end of the list. The body screen keeps the same unit and a single Swordsman model.
		Click(58, 348, 2);
		Assert.Contains("DrawTexture (26, 316, 64, 64) \"select\" RGBA(1, 1, 1, 1)", Host.drawn);
		Click(604, 108, 1);
		Assert.Equal(50, swordsman.armor[0].value[0]);
		Assert.Equal(new[] { 150, 231, 402, 586, 12 }, knights.inventory);
		Assert.Same(swordsman, Find<sc_body_screen>("BodyScreen").unit);
		Assert.Single(Host.Objects, o => o.name == "Swordsman");
	}

	[Fact]
	public void Gizmos_DrawPlaceAreasAndTestPoints()
	{
		sc_global_unit knights = LoadCalm();
		// Sending the army toward (-27, 0, 60) leaves test points to draw. 16 blue lines outline
		// place areas, and the white sphere marks a test point.
		knights.GetComponent<sc_global_move>().Go(new Vector3(-27, 0, 60), null);
		List<string> lines = Host.DrawGizmos();
		Assert.Equal(16, lines.Count(l => l.StartsWith("Line") && l.EndsWith("RGBA(0, 0, 1, 1)")));
		Assert.Contains("Line (-8, 0, 56) (8, 0, 56) RGBA(0, 0, 1, 1)", lines);
		Assert.Contains("WireSphere (-13.05, 15, 29) 1 RGBA(1, 1, 1, 1)", lines);
	}
}
