/*
 * Runs the scene as a whole. It spawns soldiers into the shared units list, plays one-shot combat
 * sounds at world positions, keeps the help-text queue and the saved notice on timers, and
 * crossfades a day or night ambient clip. It also writes or resets the player's progress in
 * PlayerPrefs. Start applies the grass, interior and quality settings. Update copies the weather
 * clock into time; SetSoundTime reads time every five seconds to choose temp_sound, and Update
 * fades the ambient source toward that clip. OnGUI draws health bars for nearby units and the
 * queued help lines, and sc_info.Awake reads several values that Save wrote back on the next load.
 */
using System.Collections.Generic;
using UnityEngine;

public class sc_game : MonoBehaviour
{
    /// <summary>
    /// CreateArmy adds every soldier it spawns here through TargetAdd, OnGUI draws health bars from
    /// this list, and DeleteUnit removes entries. CreateUnit does not add to it.
    /// </summary>
    public List<Transform> units = new List<Transform>();
    public List<Transform> bandits = new List<Transform>();
    public List<Transform> animals = new List<Transform>();
    /// <summary>
    /// Queue of short on-screen messages. While any remain, Update drops the oldest one every 3
    /// seconds, and OnGUI stacks them down the screen.
    /// </summary>
    public List<string> help_text = new List<string>();
    public AudioClip[] sound_step_default;
    public AudioClip[] sound_step_metal;
    public AudioClip[] sound_step_wood;
    public AudioClip[] sound_step_water;
    public AudioClip[] sound_man_attack;
    public AudioClip[] sound_woman_attack;
    public AudioClip[] sound_man_death;
    public AudioClip[] sound_woman_death;
    public AudioClip[] sound_man_damage;
    public AudioClip[] sound_woman_damage;
    public AudioClip[] sound_hit_shield;
    public AudioClip[] sound_destroy_shield;
    public AudioClip[] sound_weapon_select;
    public AudioClip[] sound_release_bow;
    public AudioClip[] sound_shot_bow;
    public AudioClip[] sound_arrow_hit_target;
    public ClassAudioClip[] sound_shield_damage;
    public ClassAudioClip[] sound_damage;
    public Transform[] destroy_shields;
    public Transform[] arrow;
    public Transform[] grass;
    public Transform[] interior;
    public Transform[] other_objects;
    /// <summary>
    /// OnGUI uses index 0 as the health bar background, index 1 as its fill, and index 2 as the
    /// marker drawn above units whose bet flag is set.
    /// </summary>
    public Texture2D[] textures;
    public Color[] color_hair;
    public bool pause;
    public int team_player;
    public Transform man;
    public Transform player;
    public Transform _camera;
    public Transform input;
    public gui_button but_exit;
    public gui_label lab_gameover;
    /// <summary>
    /// OnGUI draws a health bar only for units closer to the main camera than this, in world units.
    /// </summary>
    public int health_distance = 10;
    /// <summary>
    /// Attack saves its position here for the delayed InvokeAttack. A second Attack within 0.5 s
    /// overwrites it, so both delayed sounds play at the latest position.
    /// </summary>
    private Vector3 invoke_pos_0;
    private int player_team;
    public bool draw_health;
    public bool add_money_kill;
    /// <summary>
    /// Update refreshes this from the weather clock every frame. SetSoundTime compares x against 4
    /// and 20 to pick the night or day clip.
    /// </summary>
    public Vector3 time;
    private AudioSource audio_source;
    /// <summary>
    /// The clip the ambient source should be playing. Update fades out any clip that differs, swaps
    /// this one in, then fades back up.
    /// </summary>
    private AudioClip temp_sound;
    [SerializeField]
    private AudioClip sound_day;
    [SerializeField]
    private AudioClip sound_night;
    [SerializeField]
    private AudioSource sound;
    [SerializeField]
    private sc_info script_info;
    [SerializeField]
    private sc_language language;
    [SerializeField]
    private sc_weather script_weather;
    [SerializeField]
    private windows script_windows;
    [SerializeField]
    private gui_label label_saved;
    public sc_fight script_fight;
    [SerializeField]
    private GUIStyle gui_style_0;
    private sc_player script_player;
    private gui_label lab_death_effect;
    /// <summary>
    /// Save sets this to show label_saved, and Update hides the label again after 3 seconds.
    /// </summary>
    private bool saved;
    private bool death_effect;
    private float help_timer;
    private float saved_timer;

    private void Start()
    {
        // A direct child named death_effect with a gui_label must exist, or this lookup fails on
        // the null result.
        lab_death_effect = transform.FindChild("death_effect").gameObject.GetComponent<gui_label>();
        // The saved notice uses text entry 17 of the current language.
        label_saved.text = language.other.language[language.language].text[17];
        script_player = gameObject.GetComponent<sc_player>();
        ActivateGrass();
        Invoke("ActivateInterior", 1f);
        ActivateOtherObjects();
        // This starts the SetSoundTime cycle before the first Update has copied the weather clock,
        // so the first choice uses whatever time already holds. The check 5 s later uses the live
        // value.
        AddAudioSource();
    }

    private void Update()
    {
        time = script_weather.time;
        // Exiting resets the time scale, because Pause or PlayerDeath may have lowered it. It then
        // sends the loading scene a level index of 0.
        if (but_exit && but_exit.pressed)
        {
            Time.timeScale = 1f;
            PlayerPrefs.SetInt("LoadLevel", 0);
            Application.LoadLevel("Loading");
        }
        // Only the head of the queue is timed, so each message lives 3 s after it reaches the
        // front. Three queued messages clear after about 9 s.
        if (help_text.Count > 0)
        {
            help_timer += Time.deltaTime;
            if (help_timer > 3f)
            {
                help_text.RemoveAt(0);
                help_timer = 0f;
            }
        }
        if (saved)
        {
            saved_timer += Time.deltaTime;
            if (saved_timer > 3f)
            {
                label_saved.enabled = false;
                saved = false;
                saved_timer = 0f;
            }
        }
        if (audio_source)
        {
            // Crossfade at 0.5 volume per second. A differing clip fades out over up to 2 s and is
            // swapped in at volume 0, then the else branch raises it back to 1 over 2 s.
            if (temp_sound != audio_source.clip)
            {
                audio_source.volume -= 0.5f * Time.deltaTime;
                if (audio_source.volume <= 0f)
                {
                    audio_source.volume = 0f;
                    audio_source.clip = temp_sound;
                    audio_source.Play();
                }
            }
            else if (audio_source.volume < 1f)
            {
                audio_source.volume += 0.5f * Time.deltaTime;
                if (audio_source.volume >= 1f)
                    audio_source.volume = 1f;
            }
        }
        // Time.deltaTime is scaled, so at the 0.1 time scale set by PlayerDeath the alpha gains
        // about 0.1 per real second. It reaches 1 at about the moment the one-second RestartGame
        // Invoke fires.
        if (death_effect && (lab_death_effect.alpha < 1f && Time.timeScale != 1f))
            lab_death_effect.alpha += 1f * Time.deltaTime;
    }

    /// <summary>
    /// Spawns a man prefab and sets its unit data, team and starting health, with a non-null _unit
    /// taking precedence over the clan and type lookup. The player copy loses its sc_bot, loads its
    /// stored health and is handed to sc_player. Other units get sc_warder (unit type 1, weapon
    /// slot 1) or sc_solder. The result is not added to units.
    /// </summary>
    public Transform CreateUnit(ClassGlobalUnit _unit, int _clan, int _type, Vector3 _pos, Vector3 _rot, bool _player, int _team)
    {
        Transform new_man = Instantiate(man, _pos, Quaternion.Euler(_rot)) as Transform;
        sc_man _man = new_man.GetComponent<sc_man>();
        if (_unit != null)
            _man.unit = _unit;
        else
            _man.unit = script_info.clan[_clan].units[_type];
        _man.team = _team;
        _man.health = _man.unit.health;
        if (_player)
        {
            player = new_man;
            _man.player = true;
            if (PlayerPrefs.HasKey("health"))
                _man.health = PlayerPrefs.GetInt("health");
            // The minimum is applied after the stored value is read, so a saved health of 0 spawns
            // with 5.
            if (_man.health < 5)
                _man.health = 5;
            Destroy(new_man.GetComponent<sc_bot>());
            gameObject.GetComponent<sc_player>().SetPlayer(new_man);
            player_team = _man.team;
            // The camera takes the spawn rotation, so the view faces the way the new player faces.
            _camera.eulerAngles = _rot;
        }
        else if (_man.unit.type == 1)
        {
            new_man.GetComponent<sc_bot>().weapon_current = 1;
            new_man.gameObject.AddComponent<sc_warder>();
        }
        else
        {
            new_man.gameObject.AddComponent<sc_solder>();
        }
        return new_man;
    }

    /// <summary>
    /// Removes the entry so OnGUI stops drawing it. Unity then destroys the object at the end of
    /// the frame.
    /// </summary>
    public void DeleteUnit(Transform _unit)
    {
        units.Remove(_unit);
        Destroy(_unit.gameObject);
    }

    /// <summary>
    /// Spawns _count men from _point in a grid of 10 per row, 2 units apart, with up to ±2 random
    /// jitter on x and z. Unit types come from script_fight.unit[_team].unit in order, and each
    /// entry is used for its count before moving to the next. Example: entries with counts 3 and 5
    /// and _count 8 give men 0–2 the first type and men 3–7 the second. Man 10 would start row 1 at
    /// a z offset of 2.
    /// </summary>
    public void CreateArmy(int _count, Transform _point, int _team)
    {
        int entry = 0;
        int entry_count = 0;
        int column = 0;
        int row = 0;
        for (int i = 0; i < _count; ++i)
        {
            Transform new_man = Instantiate(man, _point.position + new Vector3(2 * column + Random.Range(-2f, 2f), 0.0f, 2 * row + Random.Range(-2f, 2f)), _point.rotation) as Transform;
            new_man.GetComponent<sc_man>().unit = script_info.clan[script_fight.unit[_team].unit[entry].clan].units[script_fight.unit[_team].unit[entry].type];
            new_man.GetComponent<sc_man>().team = _team;
            new_man.GetComponent<sc_man>().health = new_man.GetComponent<sc_man>().unit.health;
            // The first man of team 0 becomes the player. Unlike CreateUnit, this path leaves the
            // player field, the stored health and the camera untouched.
            if (i == 0 && _team == 0)
            {
                Destroy(new_man.GetComponent<sc_bot>());
                gameObject.GetComponent<sc_player>().SetPlayer(new_man);
                player_team = new_man.GetComponent<sc_man>().team;
            }
            TargetAdd(new_man);
            ++entry_count;
            if (entry_count >= script_fight.unit[_team].unit[entry].count)
            {
                ++entry;
                entry_count = 0;
            }
            ++column;
            if (column >= 10)
            {
                column = 0;
                ++row;
            }
        }
    }

    public void CreatePlayer(ClassGlobalUnit _player)
    {
        // The old player must be captured before CreateUnit overwrites player. The new unit takes
        // its pose and wanted state, then the old one is deleted.
        Transform old_player = player;
        Transform new_player = CreateUnit(_player, 0, 0, player.position, player.eulerAngles, true, team_player);
        sc_man old_man = old_player.GetComponent<sc_man>();
        sc_man new_man = new_player.GetComponent<sc_man>();
        new_man.wanted = old_man.wanted;
        new_man.wanted_timer = old_man.wanted_timer;
        DeleteUnit(old_player);
    }

    private void TargetAdd(Transform _man)
    {
        units.Add(_man);
    }

    public void DrawText(Vector2 _position, string _text, int _gui_style, float _font_size)
    {
        // scale is 1% of width plus height. On a 1920×1080 screen it is 30, so a _font_size of 2
        // gives 60 px text, and the shadow sits 3 px up and to the left.
        float scale = (Screen.width + Screen.height) * 0.01f;
        GUIStyle gui_style = null;
        // Only style 0 is set. Any other value leaves gui_style null and the next line throws.
        if (_gui_style == 0)
            gui_style = gui_style_0;
        gui_style.fontSize = (int)(_font_size * scale);
        // Drawing a black copy first and the white text on top gives a drop shadow.
        GUI.color = Color.black;
        GUI.Label(new Rect(_position.x - scale / 10f, _position.y - scale / 10f, 100f, 100f), _text, gui_style);
        GUI.color = Color.white;
        GUI.Label(new Rect(_position.x, _position.y, 100f, 100f), _text, gui_style);
    }

    public void Attack(Vector3 _position)
    {
        invoke_pos_0 = _position;
        Invoke("InvokeAttack", 0.5f);
    }

    public void InvokeAttack()
    {
        Debug.Log("attack");
        AudioSource.PlayClipAtPoint(sound_man_attack[Random.Range(0, sound_man_attack.Length)], invoke_pos_0, 0.8f);
    }

    /// <summary>
    /// Each attack costs one stamina. At 0 or less the attack is refused and stamina is left
    /// unchanged.
    /// </summary>
    public bool PlayerAttack()
    {
        bool attack = true;
        if (script_player.stamina <= 0)
            attack = false;
        else
            script_player.AddStamina(-1);
        return attack;
    }

    public void Death(Vector3 _position)
    {
        AudioSource.PlayClipAtPoint(sound_man_death[Random.Range(0, sound_man_death.Length)], _position, 1f);
    }

    public void HitShield(Vector3 _position)
    {
        AudioSource.PlayClipAtPoint(sound_hit_shield[Random.Range(0, sound_hit_shield.Length)], _position, 1f);
    }

    public void WeaponSelect(Vector3 _position)
    {
        AudioSource.PlayClipAtPoint(sound_weapon_select[Random.Range(0, sound_weapon_select.Length)], _position, 1f);
    }

    /// <summary>
    /// The spread in degrees shrinks with _metkost: 0 gives ±2, 50 gives ±1 and 100 gives 0. Only
    /// the first arrow prefab is used.
    /// </summary>
    public void AttackArcher(Transform _man, Vector3 _position, Vector3 _rotation, int _power, int _metkost)
    {
        float spread = 2f - _metkost * 0.02f;
        sc_arrow script_arrow = (Instantiate(arrow[0], _position, Quaternion.Euler(_rotation)) as Transform).GetComponent<sc_arrow>();
        script_arrow.root = _man;
        script_arrow.power = _power;
        // The jitter changes only the x and y angles; z stays as spawned.
        script_arrow.transform.localEulerAngles = script_arrow.transform.localEulerAngles + new Vector3(Random.Range(-spread, spread), Random.Range(-spread, spread), 0f);
    }

    public void DestroyShield(Transform _shield)
    {
        AudioSource.PlayClipAtPoint(sound_destroy_shield[Random.Range(0, sound_destroy_shield.Length)], _shield.position, 1f);
        // The visible mesh at root/root/default is detached and tagged Exploder before the shield
        // is destroyed. This lets it survive on its own for the scene's Exploder to shatter.
        Transform mesh = _shield.FindChild("root").FindChild("root").FindChild("default");
        mesh.parent = null;
        mesh.tag = "Exploder";
        Destroy(_shield.gameObject);
        GameObject.Find("Exploder").GetComponent<Exploder.ExploderObject>().DestroyObject(mesh.gameObject, Vector3.zero);
    }

    /// <summary>
    /// Only the player's shots score. A hit within 0.7 of the target's point child scores from 10
    /// at dead centre down to 1: a miss of 0.35 gives 10 − 5 = 5. Experience rises with shot
    /// distance and falls with the miss: at 20 units, a miss of 0 gives 10 and a miss of 0.5 gives
    /// 4.
    /// </summary>
    public void HitTarget(Transform _man, Transform _bullet, Transform _hit)
    {
        if (_man.GetComponent<sc_man>().player)
        {
            Transform _target = _hit.FindChild("point");
            float distance = Vector3.Distance(_man.position, _hit.position);
            if (_target)
            {
                float miss = Vector3.Distance(_target.position, _bullet.position);
                if (miss < 0.7f)
                {
                    int score = 10 - (int)(14.28571f * miss);
                    AddExperience((int)(distance / (1f + miss * 3f) / 2f));
                    AddHelp(score.ToString());
                }
            }
            // The hit sound plays for every player arrow hit, including targets with no point
            // child and misses that are too wide.
            AudioSource.PlayClipAtPoint(sound_arrow_hit_target[Random.Range(0, sound_arrow_hit_target.Length)], _bullet.position, 1f);
        }
    }

    /// <summary>
    /// Sums info[0] of each armor piece's object; without _weapon, only the first three slots
    /// count. The total is truncated, so 2.5 + 3.7 gives 6.
    /// </summary>
    public int CalculateArmor(ClassGlobalUnit _unit, bool _weapon)
    {
        float _def = 0f;
        for (int index = 0; index < _unit.armor.Length; ++index)
        {
            if (_weapon || index < 3)
                _def += script_info.objects[_unit.armor[index].value[0]].info[0];
        }
        return (int)_def;
    }

    public void AddExperience(int _num)
    {
        script_player.AddExperience(_num);
    }

    public void AddToInventory(int[] _objects)
    {
        if (!script_windows)
            return;
        script_windows.AddToInventory(_objects);
    }

    public void AddToInventoryDeath(int _object)
    {
        // Random.Range(0, 3) returns 0, 1 or 2 and only 0 passes, giving a one-in-three chance.
        // Object id 0 is never added.
        int random = Random.Range(0, 3);
        if (_object == 0 || random != 0)
            return;
        int[] objects = new int[1];
        objects[0] = _object;
        AddToInventory(objects);
    }

    public void PlayerDeath()
    {
        // Progress is saved first, so the health at death is what gets stored; CreateUnit later
        // raises any stored value under 5 to 5. The slow-motion death sequence runs only when
        // add_money_kill is set.
        Save();
        script_player.PlayerDeath();
        if (!add_money_kill)
            return;
        if (lab_death_effect)
        {
            death_effect = true;
            lab_death_effect.enabled = true;
        }
        input.gameObject.SetActive(false);
        // At a tenth of normal speed, the one-second Invoke fires after about 10 real seconds.
        Time.timeScale = 0.1f;
        _camera.GetComponent<sc_camera2>().rotation_speed = 1f;
        Invoke("RestartGame", 1f);
    }

    public void RestartGame()
    {
        Time.timeScale = 1f;
        PlayerPrefs.SetInt("LoadLevel", 0);
        // player_point is reset to 0 here, unlike on the exit-button path.
        PlayerPrefs.SetInt("player_point", 0);
        Application.LoadLevel("Loading");
    }

    public void AddHelp(string _text)
    {
        help_text.Add(_text);
    }

    /// <summary>
    /// _time_scale is an int, so only whole scales such as 0 or 1 can be set. StopSound receives
    /// the inverse of _weather, and _camera_active shows or hides both the camera and the player.
    /// Resuming always restores a time scale of 1 and re-enables everything.
    /// </summary>
    public void Pause(bool _active, int _time_scale, bool _weather, bool _camera_active)
    {
        pause = _active;
        // sound may be the ambient source created in AddAudioSource, so disabling it here also
        // mutes that source while paused.
        if (sound)
            sound.enabled = !_active;
        if (_active)
        {
            Time.timeScale = _time_scale;
            script_weather.StopSound(!_weather);
            _camera.gameObject.SetActive(_camera_active);
            player.gameObject.SetActive(_camera_active);
            gameObject.GetComponent<sc_player>().enabled = false;
        }
        else
        {
            script_weather.StopSound(false);
            _camera.gameObject.SetActive(true);
            player.gameObject.SetActive(true);
            gameObject.GetComponent<sc_player>().enabled = true;
            Time.timeScale = 1f;
        }
        _camera.GetComponent<sc_camera2>().enabled = !_active;
        input.gameObject.SetActive(!_active);
    }

    /// <summary>
    /// Writes new-game defaults to the keys Save uses, plus help, help_index, open_level, score and
    /// time_x/y/z. Armor slot 4 starts with object id 402 and every other slot is 0.
    /// </summary>
    public void ResetSave()
    {
        PlayerPrefs.SetInt("help", 0);
        PlayerPrefs.SetInt("help_index", 0);
        PlayerPrefs.SetInt("open_level", 0);
        PlayerPrefs.SetInt("time_x", 9);
        PlayerPrefs.SetInt("time_y", 0);
        PlayerPrefs.SetInt("time_z", 0);
        PlayerPrefs.SetInt("money", 1000);
        PlayerPrefs.SetInt("health", 50);
        PlayerPrefs.SetInt("experience", 0);
        PlayerPrefs.SetInt("experience_max", 100);
        PlayerPrefs.SetInt("satiety", 1000);
        PlayerPrefs.SetInt("stamina", 1000);
        PlayerPrefs.SetInt("health_add", 0);
        PlayerPrefs.SetInt("medicament", 0);
        PlayerPrefs.SetInt("level", 1);
        PlayerPrefs.SetInt("power", 5);
        PlayerPrefs.SetInt("accuracy", 5);
        PlayerPrefs.SetInt("health_max", 50);
        PlayerPrefs.SetInt("score", 9);
        // These slot counts of 18, 45 and 6 match the ones Save and sc_info.Awake use.
        for (int index = 0; index < 18; ++index)
            PlayerPrefs.SetInt("inventory" + index, 0);
        for (int index = 0; index < 45; ++index)
            PlayerPrefs.SetInt("2inventory" + index, 0);
        for (int index = 0; index < 6; ++index)
            PlayerPrefs.SetInt("armor" + index, 0);
        PlayerPrefs.SetInt("armor" + 4, 402);
    }

    public void Save()
    {
        // Level, power, accuracy, max health and armor come from clan 0 unit 0, the same record
        // sc_info.Awake loads them back into. The other values come from sc_player.
        ClassGlobalUnit unit = script_info.clan[0].units[0];
        PlayerPrefs.SetInt("money", script_player.money);
        PlayerPrefs.SetInt("health", script_player.player.GetComponent<sc_man>().health);
        PlayerPrefs.SetInt("experience", script_player.experience);
        PlayerPrefs.SetInt("experience_max", script_player.experience_max);
        PlayerPrefs.SetInt("satiety", script_player.satiety);
        PlayerPrefs.SetInt("stamina", script_player.stamina);
        PlayerPrefs.SetInt("health_add", script_player.health_add);
        PlayerPrefs.SetInt("medicament", script_player.medicament);
        PlayerPrefs.SetInt("level", unit.level);
        PlayerPrefs.SetInt("power", unit.power);
        PlayerPrefs.SetInt("accuracy", unit.accuracy);
        PlayerPrefs.SetInt("health_max", unit.health);
        // The slot counts are fixed: inventory entries past 18 or 45 are not saved, and unused
        // slots are written as 0.
        for (int index = 0; index < 18; ++index)
        {
            if (index < script_player.inventory.Count)
                PlayerPrefs.SetInt("inventory" + index, script_player.inventory[index]);
            else
                PlayerPrefs.SetInt("inventory" + index, 0);
        }
        for (int index = 0; index < 45; ++index)
        {
            if (index < script_player.inventory2.Count)
                PlayerPrefs.SetInt("2inventory" + index, script_player.inventory2[index]);
            else
                PlayerPrefs.SetInt("2inventory" + index, 0);
        }
        for (int index = 0; index < unit.armor.Length; ++index)
            PlayerPrefs.SetInt("armor" + index, unit.armor[index].value[0]);
        script_weather.SaveTime();
        label_saved.enabled = true;
        // Starts the 3-second timer in Update that hides the saved label.
        saved = true;
    }

    /// <summary>
    /// The grass setting is how many grass objects to enable from the start of the array, so 3
    /// enables grass[0] to grass[2]. A value of 0 or a missing key enables none.
    /// </summary>
    private void ActivateGrass()
    {
        int count = PlayerPrefs.GetInt("grass");
        if (count <= 0)
            return;
        for (int index = 0; index < grass.Length; ++index)
        {
            if (index < count)
                grass[index].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Prefabs spawn at the origin with no rotation, so their layout must be built into the
    /// prefabs. Null entries are skipped, and nothing spawns unless the interior setting is 1.
    /// </summary>
    private void ActivateInterior()
    {
        for (int index = 0; index < interior.Length; ++index)
        {
            if (PlayerPrefs.GetInt("interior") == 1 && interior[index])
                Instantiate(interior[index], Vector3.zero, Quaternion.identity);
        }
    }

    private void ActivateOtherObjects()
    {
        // Quality 0, which is also what a missing key returns, hides every object in
        // other_objects; any other value leaves them as placed.
        if (PlayerPrefs.GetInt("quality") != 0)
            return;
        for (int index = 0; index < other_objects.Length; ++index)
            other_objects[index].gameObject.SetActive(false);
    }

    /// <summary>
    /// The ambient source exists only when both clips are assigned; otherwise audio_source stays
    /// null and Update skips the crossfade. If no sound source was assigned, the new one takes that
    /// role, so Pause can mute it.
    /// </summary>
    private void AddAudioSource()
    {
        if (!sound_day || !sound_night)
            return;
        audio_source = gameObject.AddComponent<AudioSource>();
        if (!sound)
            sound = audio_source;
        SetSoundTime();
    }

    private void SetSoundTime()
    {
        // A time.x of 4 or less, or 20 or more, picks the night clip, so 21 gives night and 12
        // gives day. The method re-schedules itself every 5 s for the life of the object.
        temp_sound = time.x <= 4f || time.x >= 20f ? sound_night : sound_day;
        Invoke("SetSoundTime", 5f);
    }

    /// <summary>
    /// Bars are drawn only for units other than the player, with a team of 0 or more, within
    /// health_distance of the main camera, and only while sc_player has a player. The check
    /// local_point.z &gt; 0 skips units behind the camera, which WorldToScreenPoint would otherwise
    /// project mirrored.
    /// </summary>
    private void OnGUI()
    {
        if (pause)
            return;
        if (draw_health)
        {
            foreach (Transform _man in units)
            {
                if (_man != player)
                {
                    float distance = Vector3.Distance(Camera.main.gameObject.transform.position, _man.position);
                    if (distance < health_distance && _man.GetComponent<sc_man>() && gameObject.GetComponent<sc_player>().player)
                    {
                        sc_man script_man = _man.GetComponent<sc_man>();
                        if (script_man.team >= 0)
                        {
                            // Bars anchor 2 units above the unit's origin. Screen y is flipped
                            // because GUI coordinates start at the top.
                            Vector3 screen_point = Camera.main.WorldToScreenPoint(_man.position + new Vector3(0.0f, 2f, 0.0f));
                            Vector3 local_point = Camera.main.gameObject.transform.InverseTransformPoint(_man.position + new Vector3(0.0f, 2f, 0.0f));
                            // This is integer division, so on a 1920×1080 screen bars are 100 px
                            // wide and 20 px tall.
                            float size = (Screen.width + Screen.height) / 30;
                            if (local_point.z > 0f)
                            {
                                GUI.color = Color.white;
                                if (script_man.bet)
                                    GUI.DrawTexture(new Rect(screen_point.x - Screen.width / 50 / 2, Screen.height - screen_point.y - Screen.width / 30, Screen.width / 50, Screen.width / 50), textures[2]);
                                GUI.DrawTexture(new Rect(screen_point.x - size / 2f, Screen.height - screen_point.y - size / 5f, size, size / 5f), textures[0]);
                                // Fill colour by team: 0 is yellow, 1 is green, 2 is red, and any
                                // other team stays white.
                                if (script_man.team == 0)
                                    GUI.color = Color.yellow;
                                else if (script_man.team == 1)
                                    GUI.color = Color.green;
                                else if (script_man.team == 2)
                                    GUI.color = Color.red;
                                // The fill width is health over health_max of the full width: 30
                                // of 50 health on a 100 px bar gives 60 px.
                                GUI.DrawTexture(new Rect(screen_point.x - size / 2f, Screen.height - screen_point.y - size / 5f, size / script_man.health_max * script_man.health, size / 5f), textures[1]);
                            }
                        }
                    }
                }
            }
        }
        if (help_text.Count <= 0)
            return;
        // Help lines start 60% across and 30% down, one tenth of the screen height apart, with the
        // newest at the bottom.
        for (int index = 0; index < help_text.Count; ++index)
            DrawText(new Vector2(Screen.width * 0.6f, Screen.height * 0.3f + Screen.height / 10 * index), help_text[index], 0, 2f);
    }
}
