/*
 * Plays a pop effect on localScale. It first ramps the scale to a target over SCALE_UPDATE_TIMES
 * frames, then wobbles around that target with a shrinking sine. DoShake resets both phases and
 * starts the effect. Update runs one step per frame, and Finish clears the state once the wobble
 * amplitude falls below zero.
 */
using System;
using UnityEngine;

public class PaopaoShake : MonoBehaviour {
    private bool isDo = false;
    private uint shakeTimes;
    private Vector3 scale;
    private int SCALE_UPDATE_TIMES = 4;
    private int scaleTimes = 0;
    private float perScaleX;
    private float perScaleY;
    private bool finishScale = false;
    /// <summary>
    /// Converts degrees to radians (π/180).
    /// </summary>
    private float P = 0.017453292f;
    private float r = 0;
    /// <summary>
    /// Wobble amplitude: it drops by 0.015 per frame, so the wobble lasts about 20 frames.
    /// </summary>
    private float t = 0.3f;


    private void Start() {
    }

    private void Update() {
        if (!isDo) return;
        if (finishScale) {
            Shake();
        } else {
            if (scaleTimes < SCALE_UPDATE_TIMES) {
                Vector3 v = transform.localScale;
                transform.localScale = new Vector3(v.x + perScaleX, v.y + perScaleY, 0);
                scaleTimes++;
            } else {
                shakeTimes = 0;
                finishScale = true;
            }
        }
    }

    public void DoShake(Vector3 scale) {
        r = 0;
        t = 0.3f;
        this.scale = scale;
        // A scale that already matches skips the ramp.
        if (scale.Equals(transform.localScale)) {
            scaleTimes = SCALE_UPDATE_TIMES;
            shakeTimes = 0;
            finishScale = true;
        } else {
            float startX, startY, endX, endY;
            Vector3 startScale = transform.localScale;
            startX = startScale.x;
            startY = transform.localScale.y;
            endX = scale.x;
            endY = scale.y;
            // For example, going from 1 to 1.2 adds 0.05 on each of the 4 frames.
            perScaleX = (endX - startX) / SCALE_UPDATE_TIMES;
            perScaleY = (endY - startY) / SCALE_UPDATE_TIMES;
            scaleTimes = 0;
            finishScale = false;
        }
        isDo = true;
    }

    private void Shake() {
        // Adding 45 degrees per frame makes one full sine cycle every 8 frames.
        r = r + 45;
        t = t - 0.015f;
        if (t < 0) {
            // Setting the exact target removes leftover rounding from the ramp.
            transform.localScale = scale;
            Finish();
        } else {
            float x = scale.x * (1f + (float) Math.Sin((float) (P * r)) * t);
            float y = scale.y * (1f + (float) Math.Sin((float) (P * r)) * t);
            transform.localScale = new Vector3(x, y, 0);
        }
    }

    private void Finish() {
        r = 0;
        t = 0.3f;
        isDo = false;
        finishScale = false;
    }
}
