/*
 * Map process with no behaviour of its own: Start only runs the base start, and the other
 * overrides are empty, so their base versions never run.
 */
using UnityEngine;

public class MapProcess_0 : BaseMapProcess
{
    public MapProcess_0()
        : base()
    {
       
    }

    public override void Start()
    {
        base.Start();
    }

    public override void Update()
    {

    }
    
    public override void onAddHeroComplete()
    {
       
    }

    public override void OnDisable()
    {
        
    }
}
