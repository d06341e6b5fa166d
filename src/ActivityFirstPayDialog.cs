/*
 * A dialog type whose only added member is a root transform.
 */
using UnityEngine;

public class ActivityFirstPayDialog : GUIDialog
{
    public Transform root;
}
