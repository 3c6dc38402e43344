/*
 * Runs a callback after a delay, using a coroutine on the SingletonMono instance. waitbool is
 * static and set to true on every request; the callback runs only if waitbool is still true when
 * the wait ends, so setting it to false during the wait cancels all pending callbacks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
public class WaitToDoSomething : SingletonMono<WaitToDoSomething>
{
    public static bool waitbool = false;

    /// <summary>
    /// 等待某段时间后做一件事情
    /// </summary>
    public void WaitForTimeToDo(float time, Action del)
    {
        waitbool = true;
        if (del != null && waitbool)
        {
            StartCoroutine(WaitForTime(time, del));
        }
    }

    /// <summary>
    /// 一定时间后执行操作
    /// </summary>
    /// <param name="time">Time.</param>
    /// <param name="del">Del.</param>
    IEnumerator WaitForTime(float time, Action del)
    {
        Debug.Log("等待" + time + "秒");
        // WaitForSeconds uses scaled time, so a time scale of 0 holds the callback back.
        yield return new WaitForSeconds(time);
        if (del != null && waitbool)
        {
            Debug.Log(del);
            del();
        }
    }
}
