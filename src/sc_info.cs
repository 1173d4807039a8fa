/*
 * Serializable data records for clans, map units, armor and item objects, plus the sc_info
 * component that holds them. On Awake, sc_info overwrites clan 0 unit 0 with the stats and armor
 * that sc_game.Save stored.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ClassClan
{
    public string name;
    public Color color;
    public ClassGlobalUnit[] units;
    public ClassGlobalMapUnit[] global_units;
    public List<int> enemy = new List<int>();
}

[System.Serializable]
public class ClassGlobalMapUnit
{
    public string name;
    public int icon;
    public int home;
    public int[] units;
    public int min_units = 10;
    public int max_units = 30;
}

[System.Serializable]
public class ClassArmor
{
    public string name;
    public Transform left_ob;
    public Transform right_ob;
    public int defence;
    public ClassInventory inventory;
    public bool head = true;
}

[System.Serializable]
public class ClassInventory
{
    public string name;
    public int price;
    public Texture2D image;
    public int type;
    public int index;
}

[System.Serializable]
public class ClassObject
{
    public string name;
    public int name_index;
    public int price;
    public Texture2D image;
    public int type;
    public int type2;
    public int physic_material;
    public Transform[] objects;
    /// <summary>
    /// sc_game.CalculateArmor reads info[0] as the defence value of an armor piece.
    /// </summary>
    public float[] info;
    public bool[] value;
}

public class sc_info : MonoBehaviour
{
    public Transform[] head;
    public Transform[] hand;
    public Transform[] hair;
    public Transform[] icon;
    public Transform global_unit;
    public List<ClassClan> clan = new List<ClassClan>();
    public ClassObject[] objects;
    public ClassInt[] weapon_anim;

    /// <summary>
    /// Awake runs before the Start methods that spawn units, so restored stats are in place first.
    /// Each stat is replaced only when its key exists. Armor reads six slots unconditionally, so a
    /// missing key becomes 0.
    /// </summary>
    private void Awake()
    {
        ClassGlobalUnit unit = clan[0].units[0];
        if (PlayerPrefs.HasKey("health_max"))
            unit.health = PlayerPrefs.GetInt("health_max");
        if (PlayerPrefs.HasKey("level"))
            unit.level = PlayerPrefs.GetInt("level");
        if (PlayerPrefs.HasKey("power"))
            unit.power = PlayerPrefs.GetInt("power");
        if (PlayerPrefs.HasKey("accuracy"))
            unit.accuracy = PlayerPrefs.GetInt("accuracy");
        for (int index = 0; index < 6; ++index)
            unit.armor[index].value[0] = PlayerPrefs.GetInt("armor" + index);
    }
}
