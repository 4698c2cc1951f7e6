/*
 * Sends a typed player name to the server for the current user. On success it hides the panel and
 * writes the name to the home page label, the saved user data and the stored user name.
 */
using Communication;
using UnityEngine;
using UnityEngine.UI;

public class NameRegistrationPanel : MonoBehaviour
{
    public HomePageUIController homePageUIController;
    public InputField nameInput;

    public void RegisteredName()
    {
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
        if (string.IsNullOrEmpty(nameInput.text))
        {
            TipsUtils.DisplayTips(GameData.getText("65"), 1f);
            return;
        }
        ResponseBase r = ApiManager.SetUserName(GlobalManager.GetBriefUser().UserID, nameInput.text);
        // A null response shows nothing and leaves the panel open; a rejected one shows the
        // server's error message for one second.
        if (r != null)
        {
            if (r.Result == true)
            {
                gameObject.SetActive(false);
                homePageUIController.playerName.text = nameInput.text;
                UserData user = GlobalManager.getUserData();
                user.PlayerName = nameInput.text;
                GlobalManager.saveUserData(user);
                GlobalManager.SaveUserName(nameInput.text);
            }
            else
                TipsUtils.DisplayTips(r.ErrorMsg, 1f);
        }
    }
}
