using UnityEngine;
using LuaInterface;

public class ScriptsFromFile_01 : MonoBehaviour
{

    public TextAsset scriptFile;

	// Use this for initialization
	void Start ()
	{
        LuaState lua = new LuaState();
        // scriptFile must be assigned in the Inspector. Its whole text runs as one Lua chunk.
        lua.DoString(scriptFile.text);
	}
	
	// Update is called once per frame
	void Update () 
    {
        
	}
}
