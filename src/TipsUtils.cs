/*
 * Shows short tip popups and a single shared confirmation dialog under the scene's UI, and offers
 * a letter check on strings. Tips are spawned from the Tips prefab. DisplayTips throttles them by
 * the time of the last Display call and caches extra messages in mess. CachePlayback walks that
 * cache through messId, and it relies on Display to advance the index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using BelvoTix;
using RangerAssets;


public class StringUtils
{

    /// <summary>
    /// 是否存在字母
    /// </summary>
    /// <returns></returns>
    public static bool isExistLetters(string str)
    {
        // Only ASCII letters match, so a string such as "数字123" returns false. A null argument
        // makes Regex.Matches throw ArgumentNullException.
        System.Text.RegularExpressions.MatchCollection matches = System.Text.RegularExpressions.Regex.Matches(str, @"[a-zA-Z]");
        if (matches.Count > 0)
        {
            return true;
        }
        return false;
    }

}
public class TipsUtils : MonoBehaviour
{
    /// <summary>
    /// Created on the first call and reused after that. A destroyed panel compares equal to null
    /// under Unity's object comparison, so it is created again.
    /// </summary>
    private static ConfirmPanel confirmPanel;



    private static Queue<string> operations;

    public static List<string> mess = new List<string>();
    public static int messId = 0;
    public static float playTime;
    public static void ShowTips(string text, float preFarmAddHeigth = 10f)
    {


        // Only one tagged tip is removed, so each ShowTips call replaces the popup it finds. The
        // old tip is removed even when no UI object exists to hold a new one.
        GameObject objTips = GameObject.FindGameObjectWithTag("Tips");

        if (objTips != null)
        {
            GameObject.Destroy(objTips);
        }

        GameObject uiCanvasMain = GameObject.Find("UI");
        if (uiCanvasMain != null)
        {
            GameObject goTip = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Tips"), Vector3.zero, Quaternion.identity);
            goTip.GetComponent<Tips>().perFarmAddHeight = preFarmAddHeigth;
            goTip.transform.SetParent(uiCanvasMain.transform, false); /* 设置为Canvas的子物体 */
            goTip.GetComponent<Tips>().tips = text;        /* 显示Tips窗口 */
        }
    }
    public static void ShowConifrmPanel(string content, ConfirmHandleDelegate okEventHanel, ConfirmHandleDelegate cancelEventHanel,bool canClose)
    {
        // The dialog goes under the first active, enabled canvas found. If no canvas qualifies,
        // nothing is shown and the handlers are not stored.
        Canvas[] canvasArray = GameObject.FindObjectsOfType<Canvas>();

        if (canvasArray != null)
        {
            foreach (Canvas item in canvasArray)
            {
                if (item != null && item.isActiveAndEnabled)
                {
                    if (confirmPanel == null)
                    {
                        confirmPanel = GameObject.Instantiate<GameObject>(Resources.Load<GameObject>("Prefabs/ConfirmWindow"), item.transform).GetComponent<ConfirmPanel>();
                    }
                    // Reparenting on every call moves a cached panel onto the canvas chosen this
                    // time.
                    confirmPanel.transform.SetParent(item.transform, false);
                    confirmPanel.txtContent.text = content;
                    confirmPanel.okEventHandel = okEventHanel;
                    confirmPanel.cancelEventHandel = cancelEventHanel;
                    if(canClose)
                    {
                        confirmPanel.btnCancel.gameObject.SetActive(true);
                    }
                    else
                    {
                        confirmPanel.btnCancel.gameObject.SetActive(false);

                    }
                    confirmPanel.Show();
                    return;
                }
            }
        }
    }

    /// <summary>
    /// 显示消灭敌人操作记录。
    /// </summary>
    /// <param name="content"></param>
    public static void ShowKillTips(string content)
    {
        if (operations == null)
            operations = new Queue<string>();

        // An empty queue simply takes the content. Otherwise the head is dequeued, and the content
        // is enqueued only if it differs from that head, so repeating the head leaves the queue
        // one entry shorter.
        if (operations.Count == 0) { operations.Enqueue(content); return; }
        if (operations.Dequeue() != content)
        {
            operations.Enqueue(content);
        }
    }

    public static void DisplayTips(string mesg, float interval = 1f)
    {
        if (Time.time == 0) { Display(mesg); }
        // A message shows at once when more than interval seconds have passed since the
        // last Display. With the default of 1, a tip last shown at 10.0 lets a call at 11.2
        // display, while a call at 10.5 falls through to the cache. A message shown at once also
        // goes into the cache, at messId before any still waiting, so the cache's entries line up
        // with the Display calls that CachePlayback counts through messId.
        if (Time.time - playTime > interval)
        {
            mess.Insert(Mathf.Min(messId, mess.Count), mesg);
            Display(mesg);
            return;
        }
        if (mess.Count > 0)
        {
            // Messages are appended to the cache, which holds the tip on screen, and never twice in
            // a row.
            if (mess[mess.Count - 1] != mesg)
            {
                mess.Add(mesg);
            }
        }
    }

    /// <summary>
    /// 回播
    /// </summary>
    public static void CachePlayback()
    {
        // Shows the entry at messId. Display increments messId on every call, including direct
        // ones, so repeated calls step through the cache. Once the index passes the end, the cache
        // and the index are both reset.
        if (mess.Count > messId)
        {
            Display(mess[messId]);

        }
        else
        {
            mess.Clear();
            messId = 0;
        }
    }

    public static void Display(string mesg, float preFarmAddHeigth = 5f)
    {
        // DisplayTips measures its throttle against this timestamp.
        playTime = Time.time;

        GameObject uiCanvasMain = GameObject.Find("UI");
        if (uiCanvasMain != null)
        {
            GameObject goTip = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Tips"), Vector3.zero, Quaternion.identity);
            Tips gotips = goTip.GetComponent<Tips>();
            gotips.perFarmAddHeight = preFarmAddHeigth;
            goTip.transform.SetParent(uiCanvasMain.transform, false); /* 设置为Canvas的子物体 */
            gotips.tips = mesg;      /* 显示Tips窗口 */
            messId++;
        }
    }
}
