/*
 * Slides the object's local position toward a target in equal per-frame steps, then runs an
 * optional callback. MoveTo fixes the step count and the x/y increment per frame; Update applies
 * one increment each frame until the count runs out.
 */
using System;
using UnityEngine;

public class PaopaoMove : MonoBehaviour {
    private bool isDo = false;
    private Vector3 targetPos;
    private uint DoCount;
    private uint currentCount;
    private float speedX;
    private float speedY;
    private Action _fun;

    private void Update() {
        if (!isDo) return;
        if (currentCount < DoCount) {
            // Each step also forces z to 1, whatever the target's z.
            transform.localPosition = new Vector3(transform.localPosition.x + speedX, transform.localPosition.y + speedY, 1);
            currentCount++;
        } else {
            isDo = false;
            if (_fun != null) {
                _fun();
            }
        }
    }

    public void MoveTo(Vector3 pos, float time, Action fun = null) {
        _fun = fun;
        isDo = true;
        targetPos = pos;
        // For example, a defaultFps of 30 and a time of 0.5 give 15 frames. A time of 0 gives 0
        // steps, so Update runs the callback on the next frame without moving.
        DoCount = Convert.ToUInt32(Global.defaultFps * time);
        currentCount = 0;
        float distance = Vector3.Distance(transform.localPosition, pos);
        float speed = distance / DoCount;
        double percent = targetPos.y - transform.localPosition.y;
        double percent2 = targetPos.x - transform.localPosition.x;
        // Atan2 gives the direction angle; cos and sin then split the per-frame distance into x
        // and y parts.
        double angle = Math.Atan2(percent, percent2);
        this.speedX = (float) Math.Cos(angle) * speed;
        this.speedY = (float) Math.Sin(angle) * speed;
    }
}
