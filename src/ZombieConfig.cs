using UnityEngine;

[CreateAssetMenu(menuName = "Customed Configs/ZombieConfig")]
public class ZombieConfig : ScriptableObject
{
    /// <summary>
    /// Each min/max pair is a range for a random draw, so min should not exceed max.
    /// </summary>
    public float refresh_interval;
    public int birth_count_min;
    public int birth_count_max;
    public float birth_delay_min;
    public float birth_delay_max;
    public int zombie_count_min;
    public int zombie_count_max;
    public float zombie_speed_min;
    public float zombie_speed_max;
    public float zombie_life_time_min;
    public float zombie_life_time_max;
    /// <summary>
    /// Expected between 0 and 1.
    /// </summary>
    public float chest_possibility; // the probability of zombie drop a chest
    public float chest_max_count; // the max number of chest in a zombie group
}
