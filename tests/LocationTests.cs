/*
 * Drives the game's location scenes (home, doctor, goods, armor, forest, forest2, town) through
 * the test host and checks their behaviour: zone buttons, spawn points, healing, score payouts,
 * animal spawning, residents, the gate, unit creation, combat helpers, saving, pausing, death,
 * options, ambience, HUD and ads. Each test loads a scene, advances a given number of frames, then
 * inspects components found by object name, the host's draw list (one string per GUI call with
 * rectangle, text and colour) and its log. Timings are counted in frames, and the test names treat
 * 60 frames as one second. PlayerPrefs carry state from one scene to the next.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LocationTests : SceneTest
{
	/// <summary>
	/// sc_game and sc_player both sit on the object named Game. Each access looks them up again, so
	/// they stay valid after a scene reload.
	/// </summary>
	static sc_game Game => Find<sc_game>("Game");
	static sc_player Player => Find<sc_player>("Game");
	static sc_man Man(Transform t) => t.GetComponent<sc_man>();
	/// <summary>
	/// Matches any substring of a drawn GUI line, so it checks for a text whatever its rectangle or
	/// colour.
	/// </summary>
	static bool Drew(string s) => Host.drawn.Any(l => l.Contains(s));
	static int Logged(string s) => Host.log.Count(l => l.Contains(s));
	/// <summary>
	/// Uses Unity's implicit bool conversion. GameObject.Find returns null for a missing or
	/// inactive object, so this is true only for an active one.
	/// </summary>
	static bool Active(string name) => GameObject.Find(name);

	/// <summary>
	/// Clears the host and re-registers scenes, then writes the given PlayerPrefs keys before
	/// loading, so the scene's startup code reads those values.
	/// </summary>
	static void Fresh(string scene, int frames, params (string, int)[] prefs)
	{
		Host.Clear();
		Scenes.Register();
		foreach ((string key, int value) in prefs)
			PlayerPrefs.SetInt(key, value);
		Load(scene, frames);
	}

	/// <summary>
	/// Unlike Fresh, this does not clear the host, so log entries and saved keys from the earlier
	/// scene remain; several tests count across both scenes.
	/// </summary>
	static void Go(string scene, int frames)
	{
		Application.LoadLevel(scene);
		Host.Frames(frames);
	}

	[Fact]
	public void Locations_ZoneButtonOpensTheirWindow()
	{
		// Each tuple holds a scene, the window it should open, the zone button's text and the
		// number of Man clones expected in that scene.
		foreach ((string scene, int window, string text, int people) in new[] { ("home", 9, "Rest", 4), ("doctor", 17, "Talk", 2), ("goods", 20, "Talk", 2), ("armor", 18, "Talk", 2) })
		{
			Fresh(scene, 10);
			Assert.Equal(Vector3.zero, Game.player.position);
			Assert.Equal(people, Host.Objects.Count(o => o.name == "Man(Clone)"));
			// The button covers x 512 to 768 and y 576 to 634, so the click at (640, 600) lands
			// inside it.
			Assert.Contains($"Button (512, 576, 256, 58) \"{text}\" RGBA(1, 1, 1, 1)", Host.drawn);
			Click(640, 600, 3);
			Assert.True(Active("Window" + window));
			// Opening the window pauses the game and sets time scale to zero. After that the zone
			// button is no longer drawn and the hit area no longer reports a hit.
			Assert.True(Game.pause);
			Assert.Equal(0, Time.timeScale);
			Assert.False(Drew(text) || Find<sc_hitarea>("HitArea").hit);
		}
	}

	[Fact]
	public void Home_SecondVisitUsesSpawnOne_LeavingHidesButton()
	{
		// The first visit stores player_point 1, so the next load of home puts the player at spawn
		// point one, (10, 0, 0), instead of the origin.
		Load("home", 10);
		Assert.Equal(1, PlayerPrefs.GetInt("player_point"));
		Go("home", 10);
		Assert.Equal(new Vector3(10, 0, 0), Game.player.position);
		// At spawn one the zone offers Talk instead of Rest, 72 pixels higher. Moving the player
		// to x 30 takes it out of the zone, and the button is no longer drawn.
		Assert.Contains("Button (512, 504, 256, 58) \"Talk\" RGBA(1, 1, 1, 1)", Host.drawn);
		Assert.False(Drew("Rest"));
		Game.player.position = new Vector3(30, 0, 0);
		Host.Frames(2);
		Assert.False(Drew("Talk"));
		Game.player.position = new Vector3(10, 0, 0);
		Host.Frames(2);
		// y 530 falls within the Talk button's 504 to 562 band.
		Click(640, 530, 3);
		Assert.True(Active("Window16"));
	}

	[Fact]
	public void Doctor_ActivateBody_TreatsForFiveSeconds()
	{
		Load("doctor", 10);
		Click(640, 600, 3);
		sc_doctor doctor = Find<sc_doctor>("Doctor");
		sc_door door = Find<sc_door>("Door");
		// Treatment closes the window, restores time scale, hides the player, shows Body and stops
		// the door from closing.
		doctor.ActivateBody();
		Assert.False(Active("Window17"));
		Assert.Equal(1, Time.timeScale);
		Assert.False(Game.player.gameObject.activeSelf);
		Assert.True(Active("Body"));
		Assert.False(door.can_closed);
		// The player is still hidden after 290 frames but back after 305, so treatment ends at
		// about 300 frames, the five seconds in the name. Afterwards the door can close again, and
		// health_add and medicament are expected at 60 and 40.
		Host.Frames(290);
		Assert.False(Game.player.gameObject.activeSelf);
		Host.Frames(15);
		Assert.True(Game.player.gameObject.activeSelf);
		Assert.False(Active("Body"));
		Assert.True(door.can_closed);
		Assert.Equal((60, 40), (Player.health_add, Player.medicament));
	}

	[Fact]
	public void Forest_ArmedPlayerAndScorePayout()
	{
		Load("forest", 3);
		sc_man man = Man(Game.player);
		// The forest player starts with these armour values in its six slots and weapon 0. A few
		// frames later weapon 1 is selected, and the selection sound plays once.
		Assert.Equal(new[] { 0, 231, 586, 0, 56, 0 }, man.unit.armor.Select(a => a.value[0]));
		Assert.Equal(0, man.weapon_current);
		Host.Frames(6);
		Assert.Equal(1, man.weapon_current);
		Assert.Equal(1, Logged("sound weapon_select at (0, 0, 0)"));
		// A score set on the target is paid out on the next frame. The score resets to 0, money
		// reaches 1300 and "+300" is the only help line. The money is already written to
		// PlayerPrefs, and the Saved label is on.
		Find<sc_object_score>("Target").score = 5;
		Host.Frame();
		Assert.Equal(0, Find<sc_object_score>("Target").score);
		Assert.Equal(1300, Player.money);
		Assert.Equal("+300", Game.help_text.Single());
		Assert.Equal(1300, PlayerPrefs.GetInt("money"));
		Assert.True(Find<gui_label>("LabelSaved").enabled);
	}

	[Fact]
	public void Forest2_AnimalsSpawnDespawnAndLoot()
	{
		// After 400 frames exactly one animal exists, and forest2 shares that list with
		// Game.animals.
		Load("forest2", 400);
		sc_forest2 forest = Find<sc_forest2>("Forest2");
		Assert.Single(forest.animals);
		Assert.Equal(forest.animals, Game.animals);
		Transform far = forest.animals[0];
		// After being moved 160 units away, the animal is destroyed within 600 frames and removed
		// from Game.animals. A destroyed object converts to false.
		far.position = new Vector3(0, 0, 160);
		Host.Frames(600);
		Assert.False(far);
		Assert.DoesNotContain(far, Game.animals);
		// The forest script forwards item ids to the player's inventory in the order given.
		forest.AddToInventory(new[] { 5, 6 });
		Assert.Equal(new[] { 5, 6 }, Player.inventory);
	}

	[Fact]
	public void Forest2_NoAnimalOnTreeOrTrigger_NoneAboveTheCap()
	{
		foreach (string tag in new[] { "tree", "trigger" })
		{
			Fresh("forest2", 1);
			// A 1000 by 1000 collider tagged tree or trigger sits 20 units up over the whole area.
			// A full minute of frames with no spawn shows that spots under such a collider are
			// rejected.
			GameObject roof = new GameObject("Roof") { tag = tag };
			roof.transform.position = new Vector3(0, 20, 0);
			roof.AddComponent<BoxCollider>().size = new Vector3(1000, 1, 1000);
			Host.Frames(3600);
			Assert.Empty(Find<sc_forest2>("Forest2").animals);
		}
		Fresh("forest2", 1);
		sc_forest2 forest = Find<sc_forest2>("Forest2");
		// Four stub transforms fill the list, and no spawn in 3600 frames shows four is the cap. A
		// stub moved 300 away is still despawned and removed, even though it is not a real animal.
		Transform[] stubs = Enumerable.Range(0, 4).Select(_ => new GameObject("Stub").transform).ToArray();
		forest.animals.AddRange(stubs);
		Host.Frames(3600);
		Assert.Equal(4, forest.animals.Count);
		stubs[0].position = new Vector3(0, 0, 300);
		Host.Frames(660);
		Assert.False(stubs[0]);
		Assert.DoesNotContain(stubs[0], forest.animals);
	}

	[Fact]
	public void Town_ResidentsWalkFromEachPathPoint()
	{
		Load("town", 70);
		sc_info info = Find<sc_info>("Info");
		// After 70 frames there are four residents, and each one walks. The one at (5, 0, 5) uses
		// clan 3 unit 0; the others use either clan 0 unit 0 or clan 4 unit 5.
		sc_man[] residents = Host.Objects.Where(o => o.name == "Man(Clone)").Select(o => o.GetComponent<sc_man>()).ToArray();
		Assert.Equal(4, residents.Length);
		Assert.All(residents, r => Assert.True(r.GetComponent<sc_bot>().walk));
		Assert.Same(info.clan[3].units[0], residents.Single(r => r.transform.position == new Vector3(5, 0, 5)).unit);
		Assert.All(residents.Where(r => r.transform.position != new Vector3(5, 0, 5)), r => Assert.True(r.unit == info.clan[0].units[0] || r.unit == info.clan[4].units[5]));
		Assert.DoesNotContain(Host.Objects, o => o.name == "ManCollider(Clone)");
	}

	[Fact]
	public void Town_OverlapCancelsResident()
	{
		Host.Load("town");
		// Host.Load runs no frames here, so the cart is already in place when residents are
		// placed. Its collider with a rigidbody at the path point (-5, 0, 5) cancels that
		// resident, leaving three.
		GameObject cart = new GameObject("Cart");
		cart.transform.position = new Vector3(-5, 0, 5);
		cart.AddComponent<BoxCollider>();
		cart.AddComponent<Rigidbody>();
		Host.Frames(70);
		Assert.Equal(3, Host.Objects.Count(o => o.name == "Man(Clone)"));
		Assert.DoesNotContain(Host.Objects, o => o.name == "Man(Clone)" && o.transform.position == cart.transform.position);
	}

	[Fact]
	public void Town_GateBreaksAfterHits()
	{
		Load("town", 3);
		sc_gate gate = Find<sc_gate>("Gate");
		Rigidbody leaf = GameObject.Find("GateLeaf1").GetComponent<Rigidbody>();
		// 400 damage leaves 600, so the gate starts at 1000 health. The hit also pushes a leaf
		// along the hit direction and sets the gate's path point to stop.
		gate.Damage(400, Vector3.forward);
		Assert.Equal(600, gate.health);
		Assert.Equal(new Vector3(0, 0, 1200000), leaf.velocity);
		Assert.True(gate.point.stop);
		// The remaining 600 brings health to zero. Both leaves explode, the point is released,
		// GateLeaf0 is gone and the sc_gate component is removed from Gate.
		gate.Damage(600, Vector3.forward);
		Host.Frame();
		Assert.Equal(2, Logged("explode GateLeaf"));
		Assert.False(gate.point.stop);
		Assert.False(GameObject.Find("GateLeaf0"));
		Assert.Null(GameObject.Find("Gate").GetComponent<sc_gate>());
	}

	[Fact]
	public void CreateUnit_PlayerGuardSoldier_HealthFloor()
	{
		// A saved health of 4 is below the floor, so the created player gets 5.
		PlayerPrefs.SetInt("health", 4);
		Load("home", 2);
		// The second integer selects the role. 3 with the flag true makes the player; 1 gives a
		// guard with weapon 1 and sc_warder; 0 gives a soldier with sc_solder and 100 health. The
		// last argument is the team.
		Transform player = Game.CreateUnit(null, 2, 3, new Vector3(1, 0, 1), new Vector3(0, 90, 0), true, 1);
		Transform guard = Game.CreateUnit(null, 2, 1, Vector3.zero, Vector3.zero, false, 1);
		Transform soldier = Game.CreateUnit(null, 2, 0, Vector3.zero, Vector3.zero, false, 1);
		Host.Frames(2);
		Assert.Equal(5, Man(player).health);
		Assert.True(Man(player).player);
		Assert.Null(player.GetComponent<sc_bot>());
		Assert.Same(player, Player.player);
		// The camera takes the player's 90 degree yaw. The player gets no sc_bot and is kept out
		// of Game.units.
		Assert.Equal(90, GameObject.Find("Camera").transform.eulerAngles.y, 3);
		Assert.Equal(1, Man(guard).weapon_current);
		Assert.NotNull(guard.GetComponent<sc_warder>());
		Assert.NotNull(soldier.GetComponent<sc_solder>());
		Assert.Equal(100, Man(soldier).health);
		Assert.DoesNotContain(player, Game.units);
	}

	[Fact]
	public void CreateArmy_RowsOfTen_TroopsFromFight()
	{
		Load("home", 2);
		Transform point = new GameObject("Point").transform;
		// Of the 13 units, index 0 becomes the player with clan 0 unit 0. The other twelve get
		// clan 0 unit 1, and all have 100 health.
		Game.CreateArmy(13, point, 0);
		sc_info info = Find<sc_info>("Info");
		Assert.Equal(13, Game.units.Count);
		Assert.Same(Game.units[0], Player.player);
		Assert.Same(info.clan[0].units[0], Man(Game.units[0]).unit);
		Assert.All(Game.units.Skip(1), u => Assert.Same(info.clan[0].units[1], Man(u).unit));
		Assert.All(Game.units, u => Assert.Equal(100, Man(u).health));
		// Rows hold ten units about two apart. Index 12 is column 2 of the second row, near x 4,
		// and index 9 ends the first row, near x 18.
		Vector3 p = Game.units[12].position;
		Assert.InRange(p.x, 2, 6);
		Assert.InRange(p.z, 0, 4);
		Assert.InRange(Game.units[9].position.x, 16, 20);
		// One frame later every unit except the player has a bot, and full health bars are drawn
		// 66 pixels wide.
		Host.Frame();
		Assert.Null(Game.units[0].GetComponent<sc_bot>());
		Assert.NotNull(Game.units[1].GetComponent<sc_bot>());
		Assert.Contains(Host.drawn, l => l.Contains(", 66, 13) \"bar_fill\""));
	}

	[Fact]
	public void CreatePlayer_KeepsWanted_DeleteUnit()
	{
		Load("home", 2);
		Transform old = Game.player;
		Man(old).wanted = true;
		Man(old).wanted_timer = 4;
		// Replacing the player carries wanted and wanted_timer over to the new body, built from
		// clan 5 unit 2, and destroys the old body.
		Game.CreatePlayer(Find<sc_info>("Info").clan[5].units[2]);
		Host.Frame();
		Assert.False(old);
		Assert.Equal((true, 4f), (Man(Game.player).wanted, Man(Game.player).wanted_timer));
		Assert.Equal("Doctor", Man(Game.player).unit.name);
		// DeleteUnit both removes the transform from Game.units and destroys it.
		Transform unit = Game.CreateUnit(null, 1, 0, Vector3.one, Vector3.zero, false, 1);
		Game.units.Add(unit);
		Game.DeleteUnit(unit);
		Host.Frame();
		Assert.Empty(Game.units);
		Assert.False(unit);
	}

	[Fact]
	public void Combat_SoundsArrowsShieldsArmor()
	{
		Load("home", 2);
		// There is still no man_attack sound 27 frames after the first call. After 32 frames
		// exactly one has played, at the second call's point. The first call's point (1, 1, 1)
		// appears in only two log lines, both from Death and HitShield.
		Game.Attack(Vector3.one);
		Host.Frames(10);
		Game.Attack(Vector3.up);
		Host.Frames(17);
		Assert.Equal(0, Logged("sound man_attack"));
		Host.Frames(5);
		Assert.Equal(1, Logged("sound man_attack at (0, 1, 0)"));
		Game.Death(Vector3.one);
		Game.HitShield(Vector3.one);
		Assert.Equal(2, Logged("at (1, 1, 1)"));
		// The arrow records the shooter as its root, takes the given power and faces the
		// rotation's yaw.
		Game.AttackArcher(Game.player, Vector3.one, new Vector3(0, 90, 0), 7, 100);
		sc_arrow arrow = Find<sc_arrow>("Arrow(Clone)");
		Assert.Equal((Game.player, 7), (arrow.root, arrow.power));
		Assert.Equal(90, arrow.transform.eulerAngles.y, 3);
		// DestroyShield reaches the mesh named default three levels down. The mesh is detached,
		// tagged Exploder and exploded once, and the shield itself is destroyed.
		Transform shield = new GameObject("Shield").transform, mesh = new GameObject("default").transform;
		mesh.parent = new GameObject("root").transform;
		mesh.parent.parent = new GameObject("root").transform;
		mesh.parent.parent.parent = shield;
		Game.DestroyShield(shield);
		Host.Frame();
		Assert.Null(mesh.parent);
		Assert.Equal("Exploder", mesh.tag);
		Assert.Equal(1, Logged("explode default"));
		Assert.False(shield);
		// Armour values 10 to 60 across the six slots (210 in total) give 6 without the flag and
		// 21 with it.
		ClassGlobalUnit unit = Functions.CopyCGU(Man(Game.player).unit);
		for (int i = 0; i < 6; i++)
			unit.armor[i].value[0] = (i + 1) * 10;
		Assert.Equal((6, 21), (Game.CalculateArmor(unit, false), Game.CalculateArmor(unit, true)));
		Game.AddToInventory(new[] { 3 });
		Assert.Equal(3, Player.inventory.Single());
	}

	[Fact]
	public void HitTarget_RingsScore_OnlyForThePlayer()
	{
		Load("forest", 3);
		Transform target = GameObject.Find("Target").transform, bullet = new GameObject("Bullet").transform;
		// Three hits land at x offsets 0, 0.5 and 0.75 just in front of the target. Each plays the
		// sound, but only two help lines appear, and experience ends at 21.
		foreach (float off in new[] { 0, 0.5f, 0.75f })
		{
			bullet.position = new Vector3(off, 1.5f, 29.9f);
			Game.HitTarget(Game.player, bullet, target);
		}
		Assert.Equal(new[] { "10", "3" }, Game.help_text);
		Assert.Equal(21, Player.experience);
		Assert.Equal(3, Logged("sound arrow_hit_target"));
		// A hit credited to a bot adds no sound and no help line.
		Transform bot = Game.CreateUnit(null, 1, 0, Vector3.zero, Vector3.zero, false, 1);
		Game.HitTarget(bot, bullet, target);
		Assert.Equal(3, Logged("sound arrow_hit_target"));
		Assert.Equal(2, Game.help_text.Count);
	}

	[Fact]
	public void PlayerAttack_CostsStamina_RefusedAtZero()
	{
		Load("home", 2);
		// With one stamina point the first attack succeeds and spends it. At zero the next attack
		// is refused, and stamina does not go negative.
		Player.stamina = 1;
		Assert.True(Game.PlayerAttack());
		Assert.False(Game.PlayerAttack());
		Assert.Equal(0, Player.stamina);
	}

	[Fact]
	public void AddToInventoryDeath_OneInThree_NeverObjectZero()
	{
		Load("home", 2);
		// The fixed seed makes the draw repeatable. 300 drops of object 7 at one in three should
		// give about 100 items, hence the 80 to 120 range. Object 0 is never added.
		Random.seed = 3;
		for (int i = 0; i < 300; i++)
		{
			Game.AddToInventoryDeath(7);
			Game.AddToInventoryDeath(0);
		}
		Assert.DoesNotContain(0, Player.inventory);
		Assert.InRange(Player.inventory.Count, 80, 120);
	}

	[Fact]
	public void Save_NextSceneReadsEveryKeyBack()
	{
		Load("home", 3);
		// Every saved field gets a distinct value, so a mixed-up key would show when the values
		// are read back.
		sc_player p = Player;
		(p.money, p.experience, p.experience_max, p.satiety, p.stamina, p.health_add, p.medicament) = (1234, 7, 200, 500, 300, 11, 12);
		p.inventory.AddRange(new[] { 5, 6 });
		p.inventory2.Add(7);
		Man(Game.player).health = 42;
		ClassGlobalUnit unit = Find<sc_info>("Info").clan[0].units[0];
		(unit.level, unit.power, unit.accuracy, unit.health) = (4, 8, 9, 120);
		unit.armor[2].value[0] = 250;
		Find<sc_weather>("Weather").time = new Vector3(21, 30, 15);
		// The Saved label appears on the next frame and is gone 181 frames later.
		Game.Save();
		Host.Frame();
		Assert.Contains("Label (576, 36, 128, 36) \"Saved\" RGBA(1, 1, 1, 1)", Host.drawn);
		Host.Frames(181);
		Assert.False(Drew("Saved"));
		// The doctor scene reads every key back. health_max matches the unit's saved health of
		// 120.
		Go("doctor", 3);
		p = Player;
		Assert.Equal((1234, 7, 200, 500, 300, 11, 12), (p.money, p.experience, p.experience_max, p.satiety, p.stamina, p.health_add, p.medicament));
		Assert.Equal(new[] { 5, 6 }, p.inventory);
		Assert.Equal(new[] { 7 }, p.inventory2);
		unit = Find<sc_info>("Info").clan[0].units[0];
		Assert.Equal((4, 8, 9, 120, 250), (unit.level, unit.power, unit.accuracy, unit.health, unit.armor[2].value[0]));
		Assert.Equal(new Vector3(21, 30, 15), Find<sc_weather>("Weather").time);
		Assert.Equal((42, 120), (Man(Game.player).health, Man(Game.player).health_max));
	}

	[Fact]
	public void ResetSave_NewGameDefaults()
	{
		Load("home", 2);
		// After a reset, the next home load uses the starting values: 1000 money, 100
		// experience_max, 1000 stamina, 50 health, an empty inventory and the clock at hour 9.
		Game.ResetSave();
		Go("home", 3);
		Assert.Equal((1000, 100, 1000), (Player.money, Player.experience_max, Player.stamina));
		Assert.Equal((50, 50), (Man(Game.player).health, Man(Game.player).health_max));
		Assert.Equal(402, Man(Game.player).unit.armor[4].value[0]);
		Assert.Equal(new Vector3(9, 0, 0), Find<sc_weather>("Weather").time);
		Assert.Empty(Player.inventory);
	}

	[Fact]
	public void Pause_BothWays_ExitLoadsLoading()
	{
		Load("home", 3);
		AudioSource weather = Find<AudioSource>("Weather"), ambient = Find<AudioSource>("Game");
		Transform player = Game.player;
		// The second argument sets the time scale. With both flags true, weather, camera and
		// player stay on, but the camera script stays off while paused.
		Game.Pause(true, 0, false, false);
		Assert.Equal((0f, true), (Time.timeScale, Game.pause));
		Assert.False(weather.enabled || ambient.enabled || Active("Camera") || Active("Input") || player.gameObject.activeSelf || Player.enabled);
		Game.Pause(true, 2, true, true);
		Assert.Equal(2, Time.timeScale);
		Assert.True(weather.enabled && Active("Camera") && player.gameObject.activeSelf);
		Assert.False(Find<sc_camera2>("Camera").enabled);
		Game.Pause(false, 0, false, false);
		Assert.Equal((1f, false), (Time.timeScale, Game.pause));
		Assert.True(weather.enabled && ambient.enabled && Active("Input") && Player.enabled && Find<sc_camera2>("Camera").enabled);
		Game.Pause(true, 0, false, false);
		// While paused, a click at (1200, 35) leaves for the Loading scene. It resets LoadLevel to
		// 0 and time scale to 1, and the Game object is gone.
		Click(1200, 35, 2);
		Assert.Equal(1, Logged("LoadLevel Loading"));
		Assert.Equal((0, 1f), (PlayerPrefs.GetInt("LoadLevel"), Time.timeScale));
		Assert.False(Active("Game"));
	}

	[Fact]
	public void PlayerDeath_GameOver_RestartOnlyWithAddMoneyKill()
	{
		Load("home", 3);
		// Without add_money_kill, death ends in a Game over label. Saved health is 0, the player
		// script is off and no level is loaded.
		Man(Game.player).health = 0;
		Game.PlayerDeath();
		Host.Frames(700);
		Assert.Equal(0, PlayerPrefs.GetInt("health"));
		Assert.Contains("Label (512, 288, 256, 72) \"Game over\" RGBA(1, 1, 1, 1)", Host.drawn);
		Assert.False(Player.enabled);
		Assert.Equal(0, Logged("LoadLevel"));
		// With add_money_kill the game slows to 0.1, hides Input and turns the camera slowly. The
		// death fade is almost opaque by 590 frames, and Loading is loaded by 605, which also
		// clears LoadLevel and player_point.
		Fresh("home", 3);
		Game.add_money_kill = true;
		Game.PlayerDeath();
		Assert.Equal(0.1f, Time.timeScale);
		Assert.False(Active("Input"));
		Assert.Equal(1, Find<sc_camera2>("Camera").rotation_speed);
		Host.Frames(590);
		Assert.InRange(Get<gui_label>(Game, "lab_death_effect").alpha, 0.95f, 1);
		Assert.Equal(0, Logged("LoadLevel"));
		Host.Frames(15);
		Assert.Equal(1, Logged("LoadLevel Loading"));
		Assert.Equal((1f, 0, 0), (Time.timeScale, PlayerPrefs.GetInt("LoadLevel"), PlayerPrefs.GetInt("player_point")));
	}

	[Fact]
	public void Options_GrassInteriorQuality()
	{
		// grass 2 keeps the first two of the three grass objects. interior 1 brings the Interior
		// clone in between 30 and 62 frames, with both Detail objects off. quality 1 turns off
		// grass and interior and keeps the details.
		Fresh("home", 30, ("grass", 2), ("interior", 1));
		Assert.Equal(new[] { true, true, false }, Get<Transform[]>(Game, "grass").Select(g => g.gameObject.activeSelf));
		Assert.False(Active("Interior(Clone)"));
		Host.Frames(32);
		Assert.True(Active("Interior(Clone)"));
		Assert.False(Active("Detail0") || Active("Detail1"));
		Fresh("home", 62, ("quality", 1));
		Assert.False(Active("Grass0") || Active("Interior(Clone)"));
		Assert.True(Active("Detail0") && Active("Detail1"));
	}

	[Fact]
	public void Ambience_DayOrNightByHour_Crossfaded()
	{
		// At 480 frames the day clip is partway through its fade-in; 70 frames later it is at full
		// volume.
		Load("home", 480);
		AudioSource ambient = Find<AudioSource>("Game");
		Assert.Equal("day", ambient.clip.name);
		Assert.InRange(ambient.volume, 0.3f, 0.7f);
		Host.Frames(70);
		Assert.Equal(1, ambient.volume);
		sc_weather weather = Find<sc_weather>("Weather");
		// Hours 20 and 4 give night, and hours 5 and 19 give day. So day starts three times in
		// all: at load, and after hours 5 and 19.
		foreach ((int hour, string clip) in new[] { (20, "night"), (5, "day"), (4, "night"), (19, "day") })
		{
			weather.time = new Vector3(hour, 0, 0);
			Host.Frames(480);
			Assert.Equal(clip, ambient.clip.name);
		}
		Assert.Equal(3, Logged("play day on Game"));
	}

	[Fact]
	public void Hud_HelpLinesDropEveryThreeSeconds()
	{
		Load("home", 2);
		// Lines drop off one at a time: "first" after about 180 frames and "second" 180 frames
		// later.
		Game.AddHelp("first");
		Game.AddHelp("second");
		Host.Frame();
		Assert.Equal(2, Host.drawn.Count(l => l.Contains("\"first\"")));
		Host.Frames(185);
		Assert.False(Drew("first"));
		Assert.True(Drew("second"));
		Host.Frames(180);
		Assert.Empty(Game.help_text);
	}

	[Fact]
	public void HealthBars_WithinDistance_ColouredByTeam()
	{
		Load("home", 2);
		// Five units are created, and only the three at x -2, 0 and 2 near the player get bars.
		// The one at z 10 and the one of team -1 get none.
		foreach ((int team, float x, float z) in new[] { (0, -2f, 2f), (1, 0f, 2f), (2, 2f, 2f), (1, 0f, 10f), (-1, 0f, 0f) })
			Game.units.Add(Game.CreateUnit(null, 1, 0, new Vector3(x, 0, z), Vector3.zero, false, team));
		// Half health halves the 66 pixel fill to 33. Teams 0, 1 and 2 come out yellow, green and
		// red, and the bet flag on the third unit adds one bet label.
		Man(Game.units[1]).health = 50;
		Man(Game.units[2]).bet = true;
		Host.Frames(2);
		string[] fills = Host.drawn.Where(l => l.Contains("bar_fill")).ToArray();
		Assert.Equal(3, fills.Length);
		Assert.EndsWith("RGBA(1, 0.92, 0.02, 1)", fills[0]);
		Assert.Contains(", 33, 13) \"bar_fill\" RGBA(0, 1, 0, 1)", fills[1]);
		Assert.EndsWith("RGBA(1, 0, 0, 1)", fills[2]);
		Assert.Equal(1, Host.drawn.Count(l => l.Contains("\"bet\"")));
	}

	[Fact]
	public void HudTexture_AndLanguageTexts()
	{
		Load("home", 10);
		Assert.Contains("DrawTexture (13, 7, 64, 36) \"compass\" RGBA(1, 1, 1, 1)", Host.drawn);
		Assert.True(Drew("\"Rest\""));
		// Language 1 changes the Rest button's text but leaves the Saved label's text as it is.
		Find<sc_language>("Language").language = 1;
		Host.Frames(2);
		Assert.True(Drew("\"Otdyh\""));
		Assert.Equal("Saved", Find<gui_label>("LabelSaved").text);
	}

	[Fact]
	public void Ads_ShowEverySecondTick_CountKeptAcrossRuns()
	{
		// After 605 frames one interstitial has been loaded and shown. 600 more frames show none,
		// and the show key holds 1. The doctor scene, loaded without clearing the host, loads and
		// shows a second one.
		Load("home", 605);
		Assert.Equal(1, Logged("ad: interstitial loaded"));
		Assert.Equal(1, Logged("ad: interstitial shown"));
		Host.Frames(600);
		Assert.Equal((1, 1), (Logged("ad: interstitial shown"), PlayerPrefs.GetInt("show")));
		Go("doctor", 605);
		Assert.Equal((2, 2), (Logged("ad: interstitial loaded"), Logged("ad: interstitial shown")));
	}
}
