/*
 * Shows short status lines on screen through one live instance. LogMessage creates a GUIText under
 * that instance, moves every older line up by one row and places the new line near the
 * bottom-left. Update ages each line by the frame time, fades it out over its last second and
 * destroys it after five seconds. Messages sent while no instance exists are dropped.
 */
using System.Collections.Generic;
using UnityEngine;

public class OnScreenLogger : MonoBehaviour
{
    private class Log
    {
        public GUIText mLog;

        public float mTime;

        public Log(GUIText log, float time)
        {
            mLog = log;
            mTime = time;
        }
    }

    /// <summary>
    /// Set in Awake and cleared in OnDestroy; LogMessage does nothing while it is null.
    /// </summary>
    private static OnScreenLogger instance;

    private const int DebugLayer = 10;

    private const int LogWidth = 300;

    private const int LogHeight = 24;

    private const int MarginBottom = 100;

    private const int MarginLeft = 100;

    private const float LogLifetime = 5f;

    private const float LogStartFadingTime = 4f;

    private const int LogFontSize = 18;

    private List<Log> mLogs = new List<Log>();

    public static void LogMessage(string text, Color color)
    {
        if (instance != null)
        {
            GUIText logText = instance.InsertLog();
            logText.text = text;
            logText.color = color;
        }
    }

    private void Awake()
    {
        instance = this;
    }

    private void OnDestroy()
    {
        instance = null;
    }

    private void Update()
    {
        // Expired entries are removed after the loop, because removing from mLogs inside the
        // foreach would break its enumeration.
        List<Log> expired = new List<Log>();
        float deltaTime = Time.deltaTime;
        foreach (Log log in mLogs)
        {
            log.mTime += deltaTime;
            if (log.mTime > LogLifetime)
            {
                expired.Add(log);
                continue;
            }
            if (log.mTime > LogStartFadingTime)
            {
                Color color = log.mLog.color;
                // Alpha falls linearly over the last second: at age 4.5 it is 0.5, and at age 5 it
                // reaches 0.
                color.a = 1f - (log.mTime - LogStartFadingTime) / (LogLifetime - LogStartFadingTime);
                log.mLog.color = color;
            }
        }
        foreach (Log item in expired)
        {
            Object.Destroy(item.mLog.gameObject);
            mLogs.Remove(item);
        }
    }

    private GUIText InsertLog()
    {
        foreach (Log log in mLogs)
        {
            Vector3 position = log.mLog.transform.position;
            // Positions are screen fractions, so one 24-pixel row is 24 / Screen.height.
            position.y += LogHeight / (float)Screen.height;
            log.mLog.transform.position = position;
        }
        GUIText logText = new GameObject("Log", typeof(GUIText)).GetComponent<GUIText>();
        logText.gameObject.layer = 11;
        logText.fontSize = LogFontSize;
        logText.gameObject.hideFlags = HideFlags.HideInHierarchy;
        GameUtility.Parent(logText.transform, base.transform);
        mLogs.Add(new Log(logText, 0f));
        Vector2 margin = new Vector2(MarginLeft, MarginBottom);
        logText.transform.position = new Vector3(margin.x / Screen.width, margin.y / Screen.height);
        return logText;
    }
}
