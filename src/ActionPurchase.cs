/*
 * Starts a purchase, then refreshes which menu sets the manager shows for the current state.
 */
using UnityEngine;

public class ActionPurchase : GUIMenuSet {

    public override void Initialize () {

        Debug.Log("CLICK");
        StaticTools.Purchase();

        MonoSingleton<GUIMenuManager>.Instance.UpdateManager();
    }
}
