/*
 * When the ball leaves this trigger, asks SectionManager to hide the section numbered Index.
 */
using UnityEngine;

public class SectionTrigger : ShadowBehaviour
{
    public int Index;

    public void OnTriggerExit(Collider coll)
    {
        if (coll.name != "Ball")
        {
            return;
        }

        MonoSingleton<SectionManager>.Instance.Hide(Index);
    }
}
