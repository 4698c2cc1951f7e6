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



    float timeC = 0;
    bool cool = false;
    void Update()
    {
        if (timeC > 0)
        {
            timeC -= Time.deltaTime;
            cooling.text = string.Format(GameData.getText("47"), timeC.ToString("F0"));
        }
        else
        {
            if (!cool)
            {
                cool = true;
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
        if (timeC > 0) { return; }
        var acl = ApiManager.SendVerificationCode(cellPhoneNumber.text);
        if (acl != null)
        {
            if (acl.Result)
            {
                TipsUtils.DisplayTips(GameData.getText("50"), 1f);
                timeC = 60f;
                cool = false;
                button.sprite = bb;
            }
            else
            {
                TipsUtils.DisplayTips(acl.ErrorMsg, 1f);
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
        var acl = ApiManager.PhoneRegisterAndLogin(cellPhoneNumber.text, verification.text);
        InitUserData(acl);
    }

    /// <summary>
    /// 游客登陆
    /// </summary>
    public void VisitorLogin()
    {
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
        var acl = ApiManager.AccountLoginByVisitor();
        InitUserData(acl);
    }


    void InitUserData(Communication.PhoneRegisterAndLoginResponse result)
    {
        if (result != null)
        {
            if (result.Result)
            {
                UserData user = new UserData();
                if (result.UserData != "")
                {
                    user = GameData.replaceData(result.UserData);
                }

                user.ID = result.UserId;
                GlobalManager.SaveUserID(result.UserId);
                GlobalManager.saveUserData(user);
                GlobalManager.SaveUserName(user.PlayerName);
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


    private bool CheckPhoneIsAble(string input)
    {
        if (input.Length < 11)
        {
            return false;
        }
        return true;
    }

}
