/*
 * Opens the app rating flow, then refreshes which menu sets the manager shows.
 */
using UnityEngine;

public class ActionRate : GUIMenuSet {

    public override void Initialize () {

        Debug.Log("CLICK");
        StaticTools.RateApp();

        MonoSingleton<GUIMenuManager>.Instance.UpdateManager();
    }
}
