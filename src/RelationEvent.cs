/*
 * Event that carries relation data: the string constants name the event kinds, and data holds an
 * untyped payload.
 */
using UnityEngine;

public class RelationEvent : BaseEvent
{
	public const string RELATION_LIST_INFO = "RelationListInfo";				//普通关系列表信息
	public const string BLACK_LIST_INFO = "BLACK_LIST_INFO";					//黑名单列表信息
	public const string ADD_TO_BLACK_SUC = "ADD_TO_BLACK_SUC";					//添加黑名单成功
	public const string REMOVE_FROM_BLACK_SUC = "REMOVE_FROM_BLACK_SUC";		//从黑名单移除成功
    public const string FRIEND_RELATION_LIST_INFO = "FriendRelationListInfo";	//好友关系列表数据
    public const string FRIEND_APPLY_LIST_INFO = "FriendApplyListInfo";			//申请好友关系列表数据

	/// <summary>
	/// Listeners cast this per event kind; FriendMainView reads Cmd_40003 or Cmd_40010.
	/// </summary>
	public object data;
	
	public RelationEvent (string type, object data = null) : base(type)
	{
		this.data = data;
	}
}
