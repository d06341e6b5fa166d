/*
 * Holds one dailyactivity_quest record, set on this component from outside.
 */
using UnityEngine;
using GDSKit;

public class DailyActivityBase : MonoBehaviour
{
    public dailyactivity_quest gdsData { get; set; }
}
