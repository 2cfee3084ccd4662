/*
 * Holds the display data of one task as public fields: type, icon, texts, reward strings, progress
 * counts, state, grade, the config entry and its list index. All of them are filled through the
 * constructor.
 */
using UnityEngine;
using System.Collections.Generic;

public class TaskTemplateInfo
{
    public int type;
    
    public int iconID;
    
    public string name;
    
    public string des;
    
    public List<string> rewards = new List<string>(); 
    
    public int allTimes;
    
    public int currentTimes;
    
    //按钮上的文字，需要解析
    public string btnDes;

    public int state;
    
    public int grade;
    
    public TaskConf conf;

    public int index;

    public TaskTemplateInfo(int _type ,int index, int _iconID, string _name, string _des, List<string> _rewards, int _allTimes, int _currentTimes, string _btnDes, int _state , int _grade , TaskConf c)
    {
        this.index = index;
        this.type = _type;
        this.iconID = _iconID;
        this.name = _name;
        this.des = _des;
        // The caller's list is stored as-is, replacing the empty default list. Later changes to
        // that list show here, and a null argument leaves rewards null.
        rewards = _rewards;
        this.allTimes = _allTimes;
        this.currentTimes = _currentTimes;
        this.btnDes = _btnDes;
        this.state = _state;
        this.grade = _grade;
        this.conf = c;
    }
}
