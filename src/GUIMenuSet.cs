using UnityEngine;

/// <summary>
/// Base menu set whose Initialize, run by menu buttons after activation, does nothing unless
/// overridden.
/// </summary>
public class GUIMenuSet : GUIElement
{
    public virtual void Initialize()
    {
        
    }
}
