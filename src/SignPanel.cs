/*
 * Handles phone and visitor login on the sign-in screen. Sending a verification code starts a
 * 60-second cooldown that Update counts down on the button label. Both login paths hand their
 * server response to InitUserData, which saves the returned user locally and loads the home scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class SignPanel : MonoBehaviour
{

    public InputField cellPhoneNumber;
    public InputField verification;
    public Text cooling;
    public Image button;
    public Sprite aa;
    public Sprite bb;



    /// <summary>
    /// cooldownOver starts false, so the first frame with no cooldown also sets the idle label and
    /// sprite aa; the flag limits that reset to one frame per cooldown.
    /// </summary>
    float cooldownTime = 0;
    bool cooldownOver = false;
    void Update()
    {
        if (cooldownTime > 0)
        {
            cooldownTime -= Time.deltaTime;
            // F0 rounds the remaining seconds, e.g. 59.6 shows as 60.
            cooling.text = string.Format(GameData.getText("47"), cooldownTime.ToString("F0"));
        }
        else
        {
            if (!cooldownOver)
            {
                cooldownOver = true;
                cooling.text = GameData.getText("45");
                button.sprite = aa;
            }
        }
    }




    public void SendVerificationCode()
    {
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
        if (string.IsNullOrEmpty(cellPhoneNumber.text))
        {
            TipsUtils.DisplayTips(GameData.getText("48"), 1f);
            return;
        }
        if (!CheckPhoneIsAble(cellPhoneNumber.text))
        {
            TipsUtils.DisplayTips(GameData.getText("49"), 1f);
            return;
        }
        // A pending cooldown silently ignores the request once the input checks have passed.
        if (cooldownTime > 0) { return; }
        var response = ApiManager.SendVerificationCode(cellPhoneNumber.text);
        // A null response shows nothing.
        if (response != null)
        {
            if (response.Result)
            {
                TipsUtils.DisplayTips(GameData.getText("50"), 1f);
                // The cooldown is set only on success, so a failed send can be retried at once.
                cooldownTime = 60f;
                cooldownOver = false;
                button.sprite = bb;
            }
            else
            {
                TipsUtils.DisplayTips(response.ErrorMsg, 1f);
            }
        }
    }

    /// <summary>
    /// 登陆
    /// </summary>
    public void SignIn()
    {
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
        if (string.IsNullOrEmpty(cellPhoneNumber.text))
        {
            TipsUtils.DisplayTips(GameData.getText("48"), 1f);
            return;
        }
        if (string.IsNullOrEmpty(verification.text))
        {
            TipsUtils.DisplayTips(GameData.getText("51"), 1f);
            return;
        }
        // Phone login does not repeat the length check used when sending the code.
        var response = ApiManager.PhoneRegisterAndLogin(cellPhoneNumber.text, verification.text);
        InitUserData(response);
    }

    /// <summary>
    /// 游客登陆
    /// </summary>
    public void VisitorLogin()
    {
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
        var response = ApiManager.AccountLoginByVisitor();
        InitUserData(response);
    }


    void InitUserData(Communication.PhoneRegisterAndLoginResponse result)
    {
        if (result != null)
        {
            if (result.Result)
            {
                UserData user = new UserData();
                // An empty UserData string keeps a fresh UserData; otherwise it is parsed by
                // GameData.replaceData.
                if (result.UserData != "")
                {
                    user = GameData.replaceData(result.UserData);
                }

                // The response's UserId always overwrites the ID in the parsed data.
                user.ID = result.UserId;
                GlobalManager.SaveUserID(result.UserId);
                GlobalManager.saveUserData(user);
                GlobalManager.SaveUserName(user.PlayerName);
                // Rank is saved as the user's power value.
                GlobalManager.SaveUserPawer(user.Rank);
                GlobalManager.loadSceneLoading("HomePageScene");
            }
            else
            {
                TipsUtils.DisplayTips(result.ErrorMsg, 1f);
            }
        }
        else
        {
            TipsUtils.DisplayTips("网络错误！", 1);
        }

    }


    /// <summary>
    /// Accepts any input of at least 11 characters without checking its content, e.g. 10 characters
    /// fail and 12 pass.
    /// </summary>
    private bool CheckPhoneIsAble(string input)
    {
        if (input.Length < 11)
        {
            return false;
        }
        return true;
    }

}
