/*
 * Once a second, shows or hides the child named "flag" by calling the hdlActive callback, and
 * hides it while no callback is assigned.
 */
using UnityEngine;
using System;

public class UpgradeHintFlag : MonoBehaviour {

    private GameObject _flag;
    private bool _active;

    private bool active
    {
        get {return _active;}
        set 
        {
            _active = value;
            _flag.SetActive(_active);
        }
    }



    // HDL to be active
    public Func<bool> hdlActive;


	void Start () {
        _flag = transform.Find("flag").gameObject;

        // The first poll runs at once and then every second.
        InvokeRepeating("HeartBeat", 0, 1);
	}


    void HeartBeat()
    {
        if (hdlActive != null)
        {
            active = hdlActive();
        }
        else
        {
            active = false;
        }
    }

}
