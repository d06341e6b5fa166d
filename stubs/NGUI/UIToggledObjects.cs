// Stand-in for NGUI's UIToggledObjects: while its toggle is on, the objects to activate are shown and the others hidden.
using System.Collections.Generic;
using UnityEngine;

public class UIToggledObjects : MonoBehaviour
{
    public List<GameObject> activate = new List<GameObject>();
    public List<GameObject> deactivate = new List<GameObject>();

    void Awake()
    {
        UIToggle toggle = GetComponent<UIToggle>();
        if (toggle != null) EventDelegate.Add(toggle.onChange, Toggle);
    }

    public void Toggle()
    {
        if (!enabled || UIToggle.current == null) return;
        bool val = UIToggle.current.value;
        foreach (GameObject go in activate) if (go != null) go.SetActive(val);
        foreach (GameObject go in deactivate) if (go != null) go.SetActive(!val);
    }
}
