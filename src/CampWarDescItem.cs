/*
 * Holds two inspector-assigned NGUI labels, one for a tip and one for info text.
 */
using UnityEngine;

public class CampWarDescItem : MonoBehaviour
{
    public UILabel lbTip;
    public UILabel lbInfo;
}
