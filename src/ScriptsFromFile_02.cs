using UnityEngine;
using LuaInterface;

public class ScriptsFromFile_02 : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
        LuaState lua = new LuaState();
        // In the editor, Application.dataPath is the Assets folder, and the script is read from
        // disk at this path.
        string luaFile = Application.dataPath + "/uLua/Examples/04_ScriptsFromFile/ScriptsFromFile02.lua";
        lua.DoFile(luaFile);
	}
	
	// Update is called once per frame
	void Update () 
    {
        
	}
}
