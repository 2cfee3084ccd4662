/*
 * Per-title row state built by TitleManager: ownership, selection and sort rank. The title's
 * configuration is looked up whenever the id is set.
 */
using UnityEngine;

public class TitleItemInfo {
    private int _titleId;

    public int index = -1;
    public bool IsHadGet;
	public TitleConf titleConf;
    public bool IsClick;

    public TitleItemInfo() {

    }

    public int titleId
    {
        get
        {
            return _titleId;
        }

        set
        {
            _titleId = value;
            // Throws KeyNotFoundException if the id has no configuration entry.
            titleConf = SingletonInstance<ConfigManager>.Instance.titleConfDictionary[_titleId];
        }
    }


}
