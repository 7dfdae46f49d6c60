/*
 * InitLogger recreates an empty output.txt under the data path and subscribes to Unity's log
 * event, which appends each later message and its stack trace to that file. The Log and LogError
 * overloads only forward their first argument to Debug.
 */
#define LOG

using UnityEngine;
using System.IO;

public class D 
{
    public static void InitLogger()
    {
        fullPath = Application.dataPath + "/output.txt";
        if (File.Exists(fullPath))
        {
            File.Delete(fullPath); //删除文件
        }
        // The folder is the path with the file name removed. If that folder is missing, no file is
        // created and the callback is never subscribed.
        string folderPath = fullPath.Replace("/output.txt", "");//要判断的文件夹
        if (Directory.Exists(folderPath))
        {
            //存储文件
            FileStream file = File.Create(fullPath);
            file.Close();

            // Subscribe only once: each further InitLogger call adds another handler, and every
            // message would then be written more than once.
            Application.logMessageReceived += logCallBack;
        }
        else
        {
            Debug.LogError("directory is not exist");
        }
    }

    private static void logCallBack(string condition, string stackTrace, LogType type)
    {
        //当对应文件存在才进行写数据
        if (File.Exists(fullPath))
        {
            // Opening and disposing the writer for each message flushes every line before the next
            // message arrives.
            using (StreamWriter sw = File.AppendText(fullPath))
            {
                sw.WriteLine(condition); //写log内容
                sw.WriteLine(stackTrace); //写错误调用堆栈
            }
        }
    }

    private static string fullPath;

    public static void SetUseDebuger(bool use)
    {
        UseLog = use;
    }
    static bool m_hasForceMono = false;

    static bool UseLog = true;

    public static void Log(object _out, params object[] parms)
    {
        Log(_out, Color.white);
    }
    public static void Log(object _out, Color color)
    {
        Debug.Log(_out);
    }

    public static void LogError(object _out, Color color)
    {
        Debug.LogError(_out);
    }

    public static void LogError(object _out, params object[] parms)
    {
        LogError(_out, Color.red);
    }
}
