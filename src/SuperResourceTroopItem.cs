/*
 * Fills one troop slot: a null General shows the empty placeholder, otherwise the squad item is
 * shown and given that General.
 */
using UnityEngine;

using proto_structs;

public class SuperResourceTroopItem : MonoBehaviour
{
    public MassSquadInfoItem squadItem;
    public GameObject emptyObj;

    public void SetData(General ge)
    {
        if (ge == null)
        {
            emptyObj.SetActive(true);
            squadItem.gameObject.SetActive(false);
        }
        else
        {
            emptyObj.SetActive(false);
            squadItem.gameObject.SetActive(true);
            squadItem.SetData(true, ge);
        }
    }

}
