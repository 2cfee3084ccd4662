/*
 * Keeps one lazily created registry that maps names to objects. Setup must run before Register or
 * Unregister, and after Dispose lookups return null until Setup runs again.
 */
using System;
using System.Collections.Generic;

public class GuideSpaceInstanceRegister {
	private static GuideSpaceInstanceRegister _instance;
	private Dictionary<string, object> _spaceInstanceMap;

	public GuideSpaceInstanceRegister() {
	}

	public static GuideSpaceInstanceRegister Instance {   
		get {
			if (_instance == null) {
				_instance = new GuideSpaceInstanceRegister();
			}
			return _instance;
		}
	}
	
	public void Setup() {
		_spaceInstanceMap = new Dictionary<string, object>();
		// Setup replaces any existing map, so calling it twice drops earlier entries rather than
		// throwing on the repeated "Toolbar" key.
		Register("Toolbar", Toolbar.Instance.GetComponent<Toolbar>());
	}
	
	public void Dispose() {
		if (_spaceInstanceMap != null) {
			_spaceInstanceMap.Clear();
			_spaceInstanceMap = null;
		}
	}
	
	public void Register(string name, Object instance) {
		// Dictionary.Add throws on a duplicate name, so a key must be unregistered before it is
		// registered again.
		_spaceInstanceMap.Add(name, instance);
	}
	
	public void Unregister(string key) {
		_spaceInstanceMap.Remove(key);
	}
	
	public Object GetRegisterInstanceByKey(string type) {
		if(_spaceInstanceMap != null && _spaceInstanceMap.ContainsKey(type)) {
            return _spaceInstanceMap[type];
		}
        return null;
	}

	public Dictionary<string, Object> spaceInstanceMap
	{
		get{ return _spaceInstanceMap; }
		set{ _spaceInstanceMap = value; }
	}
}
