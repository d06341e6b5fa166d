/*
 * Puts a given string into a tips label.
 */
using UnityEngine;

public class MapSceneTipsInfo : MonoBehaviour
{
    public UILabel content;
    public void SetData(string str)
    {
        content.text = str;
    }
}
