/*
 * Carries an integer Type with each single-effect event.
 */
using System;

public class SingleEffectPlayEventArgs : EventArgs {
    public int Type {
        set;
        get;
    }
}
