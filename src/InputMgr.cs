/*
 * Input manager with no state; its constructor does no work.
 */
using InputKit;
using UnityEngine;

public class InputMgr
{

    public InputMgr()
    {

    }

}
