/*
 * A static publish/subscribe hub: handlers are combined into one multicast delegate per
 * message-type string, in a dictionary shared by every caller. DispatchMessage invokes every
 * handler registered for that type with an optional MessageEntity carrying a Key and extra values.
 */
using UnityEngine;
using System.Collections.Generic;

public class MessageCenter : MonoBehaviour {

    public delegate void DelMessageDelivery(MessageEntity msgEntity);

    /// <summary>
    /// 存储消息的容器
    /// </summary>
    private static Dictionary<string, DelMessageDelivery> _dicMessage = new Dictionary<string, DelMessageDelivery>();

    public static void AddMsgListener(string messageType, DelMessageDelivery handler)
    {
        if(!_dicMessage.ContainsKey(messageType))
        {
            // Seeding with null lets += build the multicast delegate for a new type.
            _dicMessage.Add(messageType, null);
        }
        _dicMessage[messageType] += handler;
    }
    /// <summary>
    /// 移除事件
    /// </summary>
    /// <param name="messageType"></param>
    /// <param name="handler"></param>
    public static void RemoveMsgListener(string messageType, DelMessageDelivery handler)
    {
        if(_dicMessage.ContainsKey(messageType))
        {
            // Removing the last handler leaves the key mapped to null, which DispatchMessage
            // checks before invoking.
            _dicMessage[messageType] -= handler;
        }
    }
    /// <summary>
    /// 清理事件监听
    /// </summary>
    public static void ClearMsgListener()
    {
        if (_dicMessage != null)
        {
            _dicMessage.Clear();
        }
        
    }


    /// <summary>
    /// 分发消息
    /// </summary>
    /// <param name="messageType">消息类型/键名/</param>
    /// <param name="msgEntity">消息数据</param>
    public static void DispatchMessage(string messageType, MessageEntity msgEntity = null)
    {
        if (string.IsNullOrEmpty(messageType))//消息类型为空？
        {
            return;
        }

        DelMessageDelivery del;
        //继续，如果这个messagetype保存在dic里， 且 触发动作的回调函数——键名和方法！=null 调用del
        if (_dicMessage.TryGetValue(messageType, out del) && del != null)
        {
            del(msgEntity);
        }
    }
}

public class MessageEntity
{
    public string Key;
    public object[] Value;

    /// <summary>
    /// constructor
    /// </summary>
    /// <param name="key"></param>
    /// <param name="obj"></param>
    public MessageEntity(string key = null, params object[] obj)
    {
        Key = key;
        // Value stays null, not an empty array, when no extra arguments are passed.
        if(obj.Length > 0)
        {
            Value = obj;
        }
    }
}
