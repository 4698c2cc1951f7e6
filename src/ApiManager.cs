/*
 * Wraps the game's remote service as static calls for ranking, server time, notices, saved user
 * data, accounts, invitations, promotions and game parameters. Each method builds a
 * name=value&name=value string from its arguments and from Consts and GlobalManager values, sends
 * it through HttpUtils as a GET or POST to HOST plus an endpoint path, and maps the returned JSON
 * text onto a response type with LitJson. Every exception inside a call is caught and turned into
 * a fixed failure value (null, false or 0), so callers must check for it. The methods share no
 * state besides HOST and do not depend on being called in any order.
 */
using System;
using System.Collections.Generic;

public class ApiManager
{
    /// <summary>
    /// Base address that every endpoint path, such as "Rank/List", is appended to, so changing it
    /// redirects all calls at once.
    /// </summary>
    private static string HOST = "https://www.game-api.example/commonapi/api/";

    //用户排名

    public static bool Create(RangerCommonAPI.Communication.Request.RankCreateRequest request, out int userId)
    {
        // Unlike the other calls, the request object itself is serialized to JSON with LitJson and
        // posted through HttpPostByJson rather than sent as name=value text.
        try
        {
            string json = HttpUtils.HttpPostByJson(ApiManager.HOST + "Rank/Create2", LitJson.JsonMapper.ToJson(request), "");

            RangerCommonAPI.Communication.Response.RankCreateResponse response = LitJson.JsonMapper.ToObject<RangerCommonAPI.Communication.Response.RankCreateResponse>(json);
            // On success userId comes from the reply and the return value is the server's Result
            // flag; any exception, including an unparseable reply, skips to the end, where userId
            // is set to 0 and false is returned.
            userId = response.UserId;
            return response.Result;
        }
        catch (Exception)
        {

        }
        userId = 0;
        return false;
    }

    public static bool Update(string RankColumn, int RankValue, int Version, bool IsRealTime)
    {
        try
        {
            // The user id is read from GlobalManager.GetBriefUser() rather than passed in; if that
            // call throws, the catch makes the method return false. Example: UserID 7, RankColumn
            // "Score", RankValue 50, Version 3, IsRealTime true give
            // "UserId=7&RankColumn=Score&RankValue=50&Version=3&IsRealTime=True", since
            // bool.ToString() yields "True" or "False".
            string content = "UserId=" + GlobalManager.GetBriefUser().UserID + "&RankColumn=" + RankColumn + "&RankValue=" + RankValue + "&Version=" + Version + "&IsRealTime=" + IsRealTime.ToString();
            string json = HttpUtils.HttpPost(ApiManager.HOST + "Rank/Update2", content, "");

            // Only the shared Result flag is read from the reply; any other fields the server
            // sends are not used here.
            Communication.ResponseBase response = LitJson.JsonMapper.ToObject<Communication.ResponseBase>(json);

            return response.Result;
        }
        catch (Exception)
        {

        }

        return false;
    }

    public static RangerCommonAPI.Communication.Response.RankListResponse List(int UserId, string GameId, string RankColumn, int RankCycle, int Version, int RankSize = 100)
    {
        try
        {
            // RankSize is 100 unless the caller passes another value. These values are appended
            // without escaping, so GameId and RankColumn must not contain & or = characters.
            string content = "GameId=" + GameId + "&RankColumn=" + RankColumn + "&RankSize=" + RankSize + "&UserId=" + UserId + "&RankCycle=" + RankCycle + "&Version=" + Version;
            string json = HttpUtils.HttpGet(ApiManager.HOST + "Rank/List", content, "");

            RangerCommonAPI.Communication.Response.RankListResponse response = LitJson.JsonMapper.ToObject<RangerCommonAPI.Communication.Response.RankListResponse>(json);

            // The whole reply object is handed back for the caller to read; null means the request
            // or its parsing failed.
            return response;
        }
        catch (Exception)
        {

        }

        return null;
    }

    //服务时间

    public static int AcquisitionTime()
    {
        try
        {
            string content = "";
            string json = HttpUtils.HttpGet(ApiManager.HOST + "Time/GetServiceTime", content, "");
            // The reply body must be a bare integer in text form; anything else makes
            // Convert.ToInt32 throw, which ends in the 0 return, so a result of 0 cannot be told
            // apart from a failure.
            return Convert.ToInt32(json);
        }
        catch (Exception)
        {

        }
        return 0;
    }
    
    //获取公告信息

    public static RangerCommonAPI.Communication.Response.NoticeListResponse BulletinBoard(string GameId)
    {
        try
        {
            string content = "GameId=" + GameId;
            // Notices are requested for the given GameId; a null return means the request or
            // parsing failed.
            string json = HttpUtils.HttpGet(ApiManager.HOST + "Notice/List", content, "");
            RangerCommonAPI.Communication.Response.NoticeListResponse response = LitJson.JsonMapper.ToObject<RangerCommonAPI.Communication.Response.NoticeListResponse>(json);

            return response;
        }
        catch (Exception)
        {

        }

        return null;
    }

    //角色数据

    public static RangerCommonAPI.Communication.Response.GetUserDataResponse GetUserData(string Password)
    {
        try
        {
            // The password is percent-encoded with Uri.EscapeDataString so characters such as &, =
            // or + reach the server unchanged instead of splitting or altering the field.
            string content = "Password=" + Uri.EscapeDataString(Password);
            string json = HttpUtils.HttpGet(ApiManager.HOST + "User/GetUserData", content, "");
            RangerCommonAPI.Communication.Response.GetUserDataResponse response = LitJson.JsonMapper.ToObject<RangerCommonAPI.Communication.Response.GetUserDataResponse>(json);

            return response;
        }
        catch (Exception)
        {

        }

        return null;
    }

    public static RangerCommonAPI.Communication.Response.UploadUserDataResponse UploadUserData(int UserId, string UserData)
    {
        try
        {
            // UserData is escaped for the same reason; AccountUploadUserData sends the same two
            // fields to a different endpoint and returns only the shared base response.
            string content = "UserId=" + UserId + "&UserData=" + Uri.EscapeDataString(UserData);
            string json = HttpUtils.HttpPost(ApiManager.HOST + "User/UploadUserData", content, "");
            RangerCommonAPI.Communication.Response.UploadUserDataResponse response = LitJson.JsonMapper.ToObject<RangerCommonAPI.Communication.Response.UploadUserDataResponse>(json);

            return response;
        }
        catch (Exception)
        {

        }

        return null;
    }

    public static Communication.ResponseBase ChangeUserName(string GameId, int UserId, string UserName)
    {
        try
        {
            // ChangeUserName sends GameId along with the user and new name, while SetUserName
            // sends only the user id and name; both escape the name.
            string content = "GameId=" + GameId + "&UserId=" + UserId + "&UserName=" + Uri.EscapeDataString(UserName);
            string json = HttpUtils.HttpPost(ApiManager.HOST + "User/ChangeUserName", content, "");
            Communication.ResponseBase response = LitJson.JsonMapper.ToObject<Communication.ResponseBase>(json);

            return response;
        }
        catch (Exception)
        {

        }

        return null;
    }

    /// <summary>
    /// 发送验证码
    /// </summary>
    public static Communication.VerificationResponse SendVerificationCode(string Phone)
    {
        try
        {
            // Requests a code for the given phone number; ResetPassword, PhoneBind and
            // PhoneRegisterAndLogin each take a VerificationCode together with a phone number.
            string content = "Phone=" + Phone;

            string json = HttpUtils.HttpPost(ApiManager.HOST + "User/SendVerificationCode", content, "");
            Communication.VerificationResponse response = LitJson.JsonMapper.ToObject<Communication.VerificationResponse>(json);

            return response;
        }
        catch (Exception)
        {

        }
        return null;
    }

    /// <summary>
    /// 账号登录
    /// </summary>
    public static Communication.SignInResponse AccountLogin(string Account, string AccountPassword)
    {
        try
        {
            // Every branch below overwrites this value, so the sent device type is "Android" on
            // Android, "iOS" on iPhone and the "other" label on every other platform, including
            // the editor.
            string DeviceType = "Android";
            if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android)
            {
                DeviceType = "Android";
            }
            else if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer)
            {
                DeviceType = "iOS";
            }
            else
            {
                DeviceType = "其他";
            }
            // Account and password are escaped; the game id, client version and a fixed platform
            // name are added so the server can tell which build is signing in.
            string content = "Account=" + Uri.EscapeDataString(Account) + "&AccountPassword=" + Uri.EscapeDataString(AccountPassword) + "&GameId=" + Consts.GAME_ID + "&DeviceType=" + DeviceType + "&Version=" + Consts.Version + "&Platform=ElsaVan";
            string json = HttpUtils.HttpPost(ApiManager.HOST + "User/AccountLogin", content, "");
            Communication.SignInResponse response = LitJson.JsonMapper.ToObject<Communication.SignInResponse>(json);
            return response;
        }
        catch (Exception)
        {
        }

        return null;
    }

    /// <summary>
    /// 重置密码
    /// </summary>
    public static Communication.ResponseBase ResetPassword(string Phone, string AccountPassword, string VerificationCode)
    {
        try
        {
            // The account is identified by phone number and verification code rather than by user
            // id; only the new password is escaped.
            string content = "Phone=" + Phone + "&AccountPassword=" + Uri.EscapeDataString(AccountPassword) + "&VerificationCode=" + VerificationCode + "&GameId=" + Consts.GAME_ID;
            string json = HttpUtils.HttpPost(ApiManager.HOST + "User/ResetPassword", content, "");
            Communication.ResponseBase response = LitJson.JsonMapper.ToObject<Communication.ResponseBase>(json);
            return response;
        }
        catch (Exception ex)
        {

        }

        return null;
    }

    /// <summary>
    /// 账户信息
    /// </summary>
    public static Communication.UserInformationResponse AccountInfo(int UserId)
    {
        try
        {
            string content = "UserId=" + UserId;
            // Sent as a GET with only the user id; the reply maps onto UserInformationResponse, or
            // null on failure.
            string json = HttpUtils.HttpGet(ApiManager.HOST + "User/AccountInfo", content, "");
            Communication.UserInformationResponse response = LitJson.JsonMapper.ToObject<Communication.UserInformationResponse>(json);

            return response;
        }
        catch (Exception ex)
        {

        }

        return null;
    }

    /// <summary>
    /// 修改密码
    /// </summary>
    public static Communication.ResponseBase AccountChangePassword(string OriginalPassword, string NewPassword, int UserId)
    {
        try
        {
            // Both the original and the new password are sent, each escaped.
            string content = "OriginalPassword=" + Uri.EscapeDataString(OriginalPassword) + "&NewPassword=" + Uri.EscapeDataString(NewPassword) + "&UserId=" + UserId;
            string json = HttpUtils.HttpPost(ApiManager.HOST + "User/AccountChangePassword", content, "");
            Communication.ResponseBase response = LitJson.JsonMapper.ToObject<Communication.ResponseBase>(json);
            return response;
        }
        catch (Exception ex)
        {

        }
        return null;
    }

    /// <summary>
    /// 账户数据
    /// </summary>
    public static Communication.ResponseBase AccountUploadUserData(int UserId, string UserData)
    {
        try
        {
            string content = "UserId=" + UserId + "&UserData=" + Uri.EscapeDataString(UserData);
            string json = HttpUtils.HttpPost(ApiManager.HOST + "User/AccountUploadUserData", content, "");
            Communication.ResponseBase response = LitJson.JsonMapper.ToObject<Communication.ResponseBase>(json);
            return response;
        }
        catch (Exception ex)
        {

        }
        return null;
    }

    /// <summary>
    /// 实名认证
    /// </summary>
    public static Communication.ResponseBase RealNameAuth(int UserId, string IdentityCard, string RealName)
    {
        try
        {
            string content = "UserId=" + UserId + "&IdentityCard=" + IdentityCard + "&RealName=" + RealName;
            string json = HttpUtils.HttpPost(ApiManager.HOST + "User/RealNameAuth", content, "");
            Communication.ResponseBase response = LitJson.JsonMapper.ToObject<Communication.ResponseBase>(json);
            return response;
        }
        catch (Exception ex)
        {

        }
        return null;
    }

    /// <summary>
    /// 手机绑定
    /// </summary>
    public static Communication.ResponseBase PhoneBind(string Phone, string VerificationCode, int UserId)
    {
        try
        {
            // Links the phone number to an existing user id within this game, checked by the
            // verification code.
            string content = "Phone=" + Phone + "&VerificationCode=" + VerificationCode + "&UserId=" + UserId + "&GameId=" + Consts.GAME_ID;
            string json = HttpUtils.HttpPost(ApiManager.HOST + "User/PhoneBind", content, "");
            Communication.ResponseBase response = LitJson.JsonMapper.ToObject<Communication.ResponseBase>(json);
            return response;
        }
        catch (Exception ex)
        {

        }
        return null;
    }

    /// <summary>
    /// 账户绑定
    /// </summary>
    public static Communication.ResponseBase AccountBind(string Account, int UserId)
    {
        try
        {
            // Links an account name to an existing user id within this game; only the account name
            // is escaped.
            string content = "Account=" + Uri.EscapeDataString(Account) + "&UserId=" + UserId + "&GameId=" + Consts.GAME_ID;
            string json = HttpUtils.HttpPost(ApiManager.HOST + "User/AccountBind", content, "");
            Communication.ResponseBase response = LitJson.JsonMapper.ToObject<Communication.ResponseBase>(json);
            return response;
        }
        catch (Exception ex)
        {

        }
        return null;
    }

    /// <summary>
    /// 用户名设置
    /// </summary>
    public static Communication.ResponseBase SetUserName(int UserId, string UserName)
    {
        try
        {
            string content = "UserId=" + UserId + "&UserName=" + Uri.EscapeDataString(UserName);
            string json = HttpUtils.HttpPost(ApiManager.HOST + "User/SetUserName", content, "");
            Communication.ResponseBase response = LitJson.JsonMapper.ToObject<Communication.ResponseBase>(json);
            return response;
        }
        catch (Exception ex)
        {

        }
        return null;
    }

    /// <summary>
    /// 提交申请
    /// </summary>
    public static Communication.ResponseBase SubmitApply(int UserId, string ApplyContent)
    {
        try
        {
            // The category code is a fixed value, so every request sent from here carries the same
            // category; only ApplyContent is user text and is escaped.
            string content = "UserId=" + UserId + "&ApplyCategoryCode=01" + "&ApplyContent=" + Uri.EscapeDataString(ApplyContent) + "&GameId=" + Consts.GAME_ID;
            string json = HttpUtils.HttpPost(ApiManager.HOST + "Apply/SubmitApply", content, "");
            Communication.ResponseBase response = LitJson.JsonMapper.ToObject<Communication.ResponseBase>(json);
            return response;
        }
        catch (Exception ex)
        {

        }
        return null;
    }

    /// <summary>
    /// 手机号注册登录
    /// </summary>
    public static Communication.PhoneRegisterAndLoginResponse PhoneRegisterAndLogin(string Phone,string VerificationCode)
    {
        try
        {
            // Uses Consts.DeviceType instead of the platform check in AccountLogin, and adds
            // GlobalManager.DeviceId along with the game id, version and platform name.
            string content = "Phone=" + Phone + "&VerificationCode=" + VerificationCode + "&GameId=" + Consts.GAME_ID + "&DeviceType=" + Consts.DeviceType + "&Version=" + Consts.Version + "&Platform=ElsaVan" + "&DeviceId=" + GlobalManager.DeviceId;
            string json = HttpUtils.HttpPost(ApiManager.HOST + "User/PhoneRegisterAndLogin", content, "");
            Communication.PhoneRegisterAndLoginResponse response = LitJson.JsonMapper.ToObject<Communication.PhoneRegisterAndLoginResponse>(json);
            return response;
        }
        catch (Exception ex)
        {

        }
        return null;
    }

    /// <summary>
    /// 绑定邀请人
    /// </summary>
    public static Communication.ResponseBase BindInvitation(int InvitationUserId)
    {
        try
        {
            // The inviter id comes from the caller, while the device id and the current user id
            // are read from GlobalManager; an exception from GetBriefUser() is caught and gives
            // null.
            string content = "InvitationUserId=" + InvitationUserId + "&DeviceId=" + GlobalManager.DeviceId + "&UserId=" + GlobalManager.GetBriefUser().UserID;
            string json = HttpUtils.HttpPost(ApiManager.HOST + "Invitation/BindInvitation", content, "");
            Communication.ResponseBase response = LitJson.JsonMapper.ToObject<Communication.ResponseBase>(json);
            return response;
        }
        catch (Exception ex)
        {

        }
        return null;
    }

    /// <summary>
    /// 领取邀请奖励
    /// </summary>
    public static Communication.ReceiveInvitationAwardResponse ReceiveInvitationAward()
    {
        try
        {
            // Claims the reward for the current user from GlobalManager.GetBriefUser(); the reply
            // type carries the reward data, or null on failure.
            string content = "UserId=" + GlobalManager.GetBriefUser().UserID;
            string json = HttpUtils.HttpPost(ApiManager.HOST + "Invitation/ReceiveInvitationAward", content, "");
            Communication.ReceiveInvitationAwardResponse response = LitJson.JsonMapper.ToObject<Communication.ReceiveInvitationAwardResponse>(json);
            return response;
        }
        catch (Exception ex)
        {

        }
        return null;
    }

    /// <summary>
    /// 获取推广列表
    /// </summary>
    public static Communication.GetPromotionListResponse GetPromotionList()
    {
        try
        {
            // The list is requested for this game and the current user, so it can differ per user.
            string content = "GameId=" + Consts.GAME_ID + "&UserId=" + GlobalManager.GetBriefUser().UserID;
            string json = HttpUtils.HttpGet(ApiManager.HOST + "Promotion/GetPromotionList", content, "");
            Communication.GetPromotionListResponse response = LitJson.JsonMapper.ToObject<Communication.GetPromotionListResponse>(json);
            return response;
        }
        catch (Exception ex)
        {

        }
        return null;
    }

    /// <summary>
    /// 游戏参数
    /// </summary>
    public static Communication.GameParameterResponse GameParameter()
    {
        try
        {
            string content = "GameId=" + Consts.GAME_ID;
            // Fetches this game's parameter set by GAME_ID only; no user is involved.
            string json = HttpUtils.HttpGet(ApiManager.HOST + "Game/GameParameter", content, "");
            Communication.GameParameterResponse response = LitJson.JsonMapper.ToObject<Communication.GameParameterResponse>(json);
            return response;
        }
        catch (Exception ex)
        {

        }
        return null;
    }

    /// <summary>
    /// 游客登录
    /// </summary>
    public static Communication.PhoneRegisterAndLoginResponse AccountLoginByVisitor()
    {
        try
        {
            // Signs in with no credentials, identifying the player only by GlobalManager.DeviceId,
            // and returns the same response type as PhoneRegisterAndLogin.
            string content = "DeviceId=" +GlobalManager.DeviceId + "&GameId=" + Consts.GAME_ID + "&DeviceType=" + Consts.DeviceType + "&Version=" + Consts.Version + "&Platform=ElsaVan";
            string json = HttpUtils.HttpPost(ApiManager.HOST + "User/AccountLoginByVisitor", content, "");
            Communication.PhoneRegisterAndLoginResponse response = LitJson.JsonMapper.ToObject<Communication.PhoneRegisterAndLoginResponse>(json);
            return response;
        }
        catch (Exception ex)
        {

        }
        return null;
    }
}
