/*
 * Loads game data as JSON through LitJson from two places. One is per-language table assets under
 * Resources, cached in dataCache by type name. The other is files in the platform's writable
 * folder, decoded with ENCRYPTKEY unless IS_DEBUG is set. getText builds its own key-to-string map
 * from the language's TextData asset. Saving and loading user data must run with the same IS_DEBUG
 * value, or the text will not round-trip.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using LitJson;
using UnityEngine;

public class GameData
{
    public const string ENCRYPTKEY = "CHANGEME";

    /// <summary>
    /// 是否调试（调试时不加密解密）
    /// </summary>
    public static bool IS_DEBUG = false;

    /// <summary>
    /// 记录从resourece中读取的数据
    /// </summary>
    public static Dictionary<string, object> dataCache = new Dictionary<string, object>();


    /// <summary>
    /// 读取localization中的text数据
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public static Dictionary<string, string> dicTextData;
    /// <summary>
    /// Builds dicTextData once, using the language current at the first call, so a later language
    /// change is not seen until dicTextData is set back to null. Each line splits on the bar
    /// character: the first field is the key, the second the value, and extra fields are dropped. A
    /// repeated key keeps its last value. A missing key returns null, because TryGetValue
    /// overwrites res.
    /// </summary>
    public static string getText(string key)
    {
        string res = "";
        if (dicTextData == null)
        {
            dicTextData = new Dictionary<string, string>();

            string language = GlobalManager.language.ToString();
            string[] lines = (Resources.Load("GameData/" + language + "/TextData") as TextAsset).text.Split('\n');
            foreach (string line in lines)
            {
                string[] pair = line.Split('|');
                if (pair.Length > 1)
                {
                    dicTextData[pair[0]] = pair[1];
                }
            }
        }
        dicTextData.TryGetValue(key, out res);
        return res;
    }


    /// <summary>
    /// 取一张表中的所有数据
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public static List<T> getAllData<T>()
    {
        System.Type t = typeof(T);
        object all = null;
        // The cache key is the type's full name and not the language. After a language switch,
        // clearCache<T> must run before a reload will read the new folder.
        dataCache.TryGetValue(t.ToString(), out all);
        if (all == null)
        {
            string language = GlobalManager.language.ToString();
            all = JsonMapper.ToObject<List<T>>(((TextAsset)Resources.Load("GameData/" + language + "/" + t.ToString())).text);
            dataCache[t.ToString()] = all;
        }
        // Every caller gets the same cached list, so an edit made by one caller is seen by all.
        return (List<T>)all;
    }

    //清除缓存的list
    public static void clearCache<T>()
    {
        System.Type t = typeof(T);
        dataCache.Remove(t.ToString());
    }

    /// <summary>
    /// 根据ID获取一条数据
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="ID"></param>
    /// <returns></returns>
    public static T getSingleData<T>(int ID)
    {
        // T needs an int property named ID, because the unboxing cast throws for any other type.
        // The search is linear and returns the first match, or default(T) (null for classes) when
        // nothing matches.
        PropertyInfo pInfo = typeof(T).GetProperty("ID");
        List<T> all = getAllData<T>();
        foreach (T temp in all)
        {
            if ((int)pInfo.GetValue(temp, null) == ID)
            {
                return temp;
            }
        }
        return default(T);
    }

    /// <summary>
    /// 从外部文件读取json数据
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public static T getData<T>()
    {
        System.Type t = typeof(T);
        // The file is read fresh on every call with no caching, and a missing file yields
        // default(T) rather than an error.
        string filePath = getSystemPath() + t.ToString() + ".json";
        if (!File.Exists(filePath))
        {
            return default(T);
        }
        string str = File.ReadAllText(filePath);
        string newData = "";
        if (IS_DEBUG)
        {
            newData = str;
        }
        else
        {
            newData = EncryptUtils.symmetry_Decode(str, ENCRYPTKEY);
        }

        return JsonMapper.ToObject<T>(newData);
    }

    /// <summary>
    /// 从内部Resource文件读取json数据
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public static T getResourcesData<T>()
    {
        System.Type t = typeof(T);
        // Unlike getAllData, this path has no language folder.
        TextAsset textAsset = Resources.Load<TextAsset>("GameData/" + t.ToString());
        return JsonMapper.ToObject<T>(textAsset.text);
    }

   
    /// <summary>
    /// 重置用户数据为空
    /// </summary>
    public static void resetUserData()
    {
        GlobalManager.userData = null;
        string filePath = getSystemPath() + "UserData.json";
        if (File.Exists(filePath))
        {
            File.Delete(filePath);
        }
    }

    public static UserData replaceData(string data)
    {
        try
        {
            // Any failure while decoding or parsing returns null instead of throwing.
            return JsonMapper.ToObject<UserData>(DecryptionUserData(data));
        }
        catch (System.Exception)
        {
            return null;
        }
    }


    /// <summary>
    /// 根据类，转化为json
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="data"></param>
    /// <returns></returns>
    public static string transformationData<T>(T data)
    {
        try
        {
            return JsonMapper.ToJson(data);
        }
        catch (System.Exception)
        {
        }
        // An empty string marks failure, and saveUserData checks for it to skip the upload.
        return "";
    }

    public static T JsonToObject<T>(string data)
    {
        try
        {
            return JsonMapper.ToObject<T>(data);
        }
        catch (System.Exception)
        {
        }
        return default(T);
    }

    /// <summary>
    /// 取得平台存放外部文件的路径
    /// </summary>
    /// <returns></returns>
    public static string getSystemPath()
    {
        // Editors and desktop players use the data folder, while every other platform uses the
        // persistent data folder. The trailing slash lets callers append a file name directly.
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXPlayer)
        {
            return Application.dataPath + "/";
        }
        else
        {
            return Application.persistentDataPath + "/";
        }
    }


    public static string EncryptionUserData(string usd)
    {
        if (!IS_DEBUG)
        {
            usd = EncryptUtils.symmetry_Encode(usd, ENCRYPTKEY);
        }
        return usd;
    }

    public static string DecryptionUserData(string usd)
    {
        if (!IS_DEBUG)
        {
            usd = EncryptUtils.symmetry_Decode(usd, ENCRYPTKEY);
        }
        return usd;
    }
}
