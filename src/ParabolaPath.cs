using UnityEngine;
using System.Collections;

/// <summary>
/// Moves a projectile toward a point each frame and raises actionDelegate once it is within 1.5
/// units.
/// </summary>
public class ParabolaPath : MonoBehaviour
{
    // Define our parabola speed

    private const float s_speed = 10f;
    private float speed;

    public event ActionDelegate actionDelegate
    {
        add { _handlerAction += value; }
        remove { _handlerAction -= value; }
    }
    private ActionDelegate _handlerAction;
    // Methode to call before the Shoot methode 
    public void ParabolaTo(Vector3 target, GameObject gameObject, bool isRotation,float time)
    {
        isCanMove = true;
        isNeedRotation = isRotation;
        // Speed is inversely proportional to time: a time of 2 gives 5 units per second. A time of
        // zero divides by zero and gives infinite speed.
        speed = s_speed / time;
        StartCoroutine(Shoot(target, gameObject));
    }


    bool isCanMove = true;
    bool isNeedRotation = true;
    // Thread that update position of our parabola projectile
    IEnumerator Shoot(Vector3 target,GameObject gameObject)
    {
        while (isCanMove)
        {
            // Lenght between our origin & target
            float distanceToTarget = Vector3.Distance(gameObject.transform.position, target);

            // Target where our object is aiming at
            gameObject.transform.LookAt(target);

            if (isNeedRotation)
            {
                // distanceToTarget was measured from the same position this frame, so the ratio is
                // always 1 and the tilt is a constant 45 degrees, clamped to 42.
                float angle = Mathf.Min(1.0f, Vector3.Distance(gameObject.transform.position, target) / distanceToTarget) * 45.0f;

                // We rotate our projectile around the X axis
                gameObject.transform.rotation = gameObject.transform.rotation * Quaternion.Euler(Mathf.Clamp(-angle, -42f, 42f), 0, 0); 
            }

            // Distance between origin(gameObject) & target position
            float currentDist = Vector3.Distance(gameObject.transform.position, target);

            // Movement Of gameObject on the Z axis by the speed
            gameObject.transform.Translate(Vector3.forward * Mathf.Min(speed * Time.deltaTime, currentDist));

            // If he reach the target position (hitting the target || fail)

            if (currentDist < 1.5F)
            {
                // Stopping here ends the loop after this frame, so the handler fires only once per
                // ParabolaTo call.
                isCanMove = false;
                if (_handlerAction != null)
                {
                    _handlerAction(gameObject, System.EventArgs.Empty);
                }
            }


            yield return null;
        }
    }

    /// <summary>
    /// 动作播放完成
    /// </summary>
    public delegate void ActionDelegate(object sender, System.EventArgs e);
}
