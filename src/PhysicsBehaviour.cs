/*
 * Copies the inspector Mass onto the required Rigidbody each time the component is enabled,
 * caching the Rigidbody after its first lookup.
 */
using UnityEngine;

[RequireComponent(typeof (Rigidbody))]
public class PhysicsBehaviour : ShadowBehaviour
{
   private Rigidbody _rigidbody;

   public float Mass;

   public Rigidbody rigidbody
   {
     get
     {
       if (_rigidbody == null)
       {
        _rigidbody = base.rigidbody;
       }
       return _rigidbody;
     }
   }

   public void OnEnable()
   {
      rigidbody.mass = Mass;
   }
}
