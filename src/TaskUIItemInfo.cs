/// <summary>
///  每一条数据信息
/// </summary>
public class TaskUIItemInfo
{
    private TASK_UI_TYPE taskUIType;
    /// <summary>
    /// 0 没有任务信息（没有接任务）
    /// 1 主线
    /// 2 日常任务
    /// 3 悬赏任务
    /// 4 公会
    /// 5 藏宝任务
    /// 6 阵营
    /// </summary>
    public enum TASK_UI_TYPE {
        /// <summary>
        /// TASK_SUB and TASK_WANTED are not listed in the summary above; values are fixed numbers,
        /// so keep them stable if they are stored or compared as ints.
        /// </summary>
        NONE = 0, TASK_MAIN = 1, TASK_DIALY = 2, TASK_REWARD = 3, TASK_TEAM_WANTED = 4, TASK_CangBao = 5, TASK_CAMP = 6, TASK_SUB = 7, TASK_WANTED = 8
    }
    /// <summary>
	/// 任务类型
	/// </summary>
    public TASK_UI_TYPE TaskUIType
    {
        get { return this.taskUIType; }
        set { this.taskUIType = value; }
    }

    private TaskConf _taskConf;
    /// <summary>
    /// 具体的任务
    /// </summary>
    public TaskConf taskConf
    {
        get { return this._taskConf; }
        set { this._taskConf = value; }
    }

	private string titleText;
    /// <summary>
    /// 显示标题用的
    /// </summary>
    public string TitleText
    {
        get { return this.titleText; }
        set { this.titleText = value; }
    }

    private string destText;
    /// <summary>
    /// 显示描述用的
    /// </summary>
    public string DestText
    {
        get { return this.destText; }
        set { this.destText = value; }
    }

    private bool isShow_Zhan_Icon;
    /// <summary>
    /// 是否显示战字标记
    /// </summary>
    public bool IsShow_Zhan_Icon
    {
        get {return this.isShow_Zhan_Icon;}
        set{this.isShow_Zhan_Icon=value;}
    }


}
