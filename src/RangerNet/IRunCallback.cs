/*
 * Internal interface of network callbacks for connecting, camp and master changes, room join,
 * OnLevelRoom, and property changes.
 */
namespace RangerNet {
    interface IRunCallback {
        void OnConnect();

        void OnCampChanged(string userID);

        void OnJoinCustomRoom();

        void OnMasterSwitch();

        void OnLevelRoom(string userID);
        
        void OnPropertiesChange(PropertiesChangedTarget target);
    }
}
