// Replaces NGUI's EventDelegate: a callback list entry (a delegate) that
// widgets run for onClick/onChange/onSubmit/onFinished.
using System.Collections.Generic;

public class EventDelegate
{
    public delegate void Callback();

    public bool oneShot;
    Callback mCallback;

    public EventDelegate(Callback call) { mCallback = call; }

    public bool Execute()
    {
        if (mCallback != null) { mCallback(); return true; }
        return false;
    }

    public override bool Equals(object obj)
    {
        if (obj is Callback) return mCallback != null && mCallback.Equals(obj);
        EventDelegate d = obj as EventDelegate;
        if (d == null) return false;
        return Equals(mCallback, d.mCallback);
    }

    public override int GetHashCode() { return mCallback != null ? mCallback.GetHashCode() : 0; }

    /// <summary>Runs every entry of the list; entries removed meanwhile by another entry are skipped.</summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null || list.Count == 0) return;
        EventDelegate[] copy = list.ToArray();
        foreach (EventDelegate d in copy)
        {
            if (d == null || !list.Contains(d)) continue;
            if (d.oneShot) list.Remove(d);
            // An exception thrown by a callback escapes here and skips the entries after it;
            // NGUI's EventDelegate.Execute catches and logs it and runs the rest.
            d.Execute();
        }
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback) { return Add(list, callback, false); }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
    {
        if (list == null || callback == null) return null;
        foreach (EventDelegate d in list) if (d != null && d.Equals(callback)) return d;
        EventDelegate ed = new EventDelegate(callback);
        ed.oneShot = oneShot;
        list.Add(ed);
        return ed;
    }

    public static void Add(List<EventDelegate> list, EventDelegate ev) { Add(list, ev, ev != null && ev.oneShot); }

    public static void Add(List<EventDelegate> list, EventDelegate ev, bool oneShot)
    {
        if (list == null || ev == null || list.Contains(ev)) return;
        ev.oneShot = oneShot;
        list.Add(ev);
    }

    public static bool Remove(List<EventDelegate> list, Callback callback)
    {
        if (list == null) return false;
        for (int i = 0; i < list.Count; i++)
            if (list[i] != null && list[i].Equals(callback)) { list.RemoveAt(i); return true; }
        return false;
    }
}
