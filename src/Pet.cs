/*
 * Pet is a Role that keeps an owner and an owner position, and clears both on Destroy; Update only
 * calls the Role update.
 */
using UnityEngine;

 public class Pet : Role {

    private float followDistance = 3;
    private Role owner;
    private Vector3 ownerPos = Vector3.zero;

    public Role Owner {
        get { return owner; }
        set 
        {
            if (owner != value)
            {
                owner = value;
            }
        }
    }

    public override void Destroy()
    {
        base.Destroy();
        ownerPos = Vector3.zero;
        owner = null;
    }

    protected override void Update()
    {
        base.Update();
    }

    /// <summary>
    /// Squared distance on the x/z plane only, e.g. (0,5,0) to (3,0,4) gives 9 + 16 = 25, and
    /// height is ignored.
    /// </summary>
    protected float XZSqrMagnitude(Vector3 a, Vector3 b)
    {
        float c = b.x - a.x; /* let c = b - a*/ float d = b.z - a.z;
        return c * c + d * d;
    }
}
