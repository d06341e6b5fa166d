/*
 * Show/hide mediator for the alliance store view, adding no behavior.
 */
using UnityEngine;
using proto_structs;

public class AllianceStoreMediator : ShowHideMediator<AllianceStoreView>
{
}
