/*
 * Startup gate for the sign-in scene. Awake fills in a device id if none is stored, and Start
 * checks reachability, fetches game parameters and compares the client version with the server's
 * GameVersion. When the client is current, InitVerification restores a stored user from the server
 * and loads the home scene; in every other case it shows the sign panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Linq;
using Communication;

/// <summary>
/// 注册控制器
/// </summary>
public class SignUIController : MonoBehaviour {

    /// <summary>
    /// 注册面板
    /// </summary>
    public SignPanel signPanel;

    /// <summary>
    /// 货币面板
    /// </summary>
    public CurrencyPanel currencyPanel;

    /// <summary>
    /// 刚刚进入游戏
    /// </summary>
    void Awake() {
        if (string.IsNullOrEmpty(GlobalManager.DeviceId)) {
            GlobalManager.DeviceId = SystemInfo.deviceUniqueIdentifier;
        }
    }

    /// <summary>
    /// 开始
    /// </summary>
    void Start() {
        if (Application.internetReachability == NetworkReachability.NotReachable) {
            currencyPanel.OpenPanel("请检查网络！", () => { });
        } else {
            GameParameterResponse response = ApiManager.GameParameter();
            if (response != null) {
                if (response.List != null && response.List.Count > 0) {

                    string versions = Consts.Version;

                    GameParameter gp = response.List.FirstOrDefault(a => { return a.ParameterField == "GameVersion"; });

                    if (gp != null) {
                        // Versions become integers by removing the dots, so "1.0.5" becomes 105.
                        // int.Parse throws on any other non-digit. Without a GameVersion entry, no
                        // panel opens.
                        int clientVersion = int.Parse(versions.Replace(".", ""));
                        int serverVersion = int.Parse(gp.ParameterValue.Replace(".", ""));
                        //版本过低
                        if (clientVersion >= serverVersion) {
                            InitVerification();
                        } else {
                            currencyPanel.OpenPanel("版本过低，请到应用市场下载更新！", () => { });
                        }
                    }
                }
            } else {
                TipsUtils.DisplayTips("网络错误！", 1);
            }
        }
    }

    /// <summary>
    /// 初始化持久化校验
    /// </summary>
    void InitVerification() {
        //查看本地存储
        int playerId = GlobalManager.GetBriefUser().UserID;

        // A stored id of 0 means no saved user.
        if (playerId != 0) {
            UserInformationResponse response = ApiManager.AccountInfo(playerId);
            if (response != null) {
                if (response.Result) {

                    UserData data = GlobalManager.getUserData();

                    if (response.UserData != null) {
                        // Server data replaces local data only when the server returns some.
                        data = GameData.replaceData(response.UserData);
                    }

                    GlobalManager.SaveUserID(playerId);
                    GlobalManager.SaveUserName(response.UserName);
                    GlobalManager.SaveUserPawer(data.Rank);
                    GlobalManager.saveUserData(data);
                    GlobalManager.loadSceneLoading("HomePageScene");
                    // Only a successful restore returns before the sign panel; every failure path
                    // falls through and shows it.
                    return;
                } else {
                    TipsUtils.DisplayTips(response.ErrorMsg, 1);
                }
            } else {
                TipsUtils.DisplayTips("网络错误！", 1);
            }

        } else {
            signPanel.gameObject.SetActive(true);
        }
        signPanel.gameObject.SetActive(true);
    }
}
