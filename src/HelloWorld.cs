using UnityEngine;
using LuaInterface;

public class HelloWorld : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
        // Every Start builds a new Lua state, and the script runs once at startup.
        LuaState lua = new LuaState();
        string script = "print('hello world 世界')";
        lua.DoString(script);			 
	}
	
	// Update is called once per frame
	void Update () 
    {
        
	}
}
