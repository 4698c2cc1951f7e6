/*
 * One piece of a player's set-up (formation, scroll bar, bonuses) sent to the others when a
 * battle is entered. Received before the battle scene is ready, RangerHandle keeps it in
 * globRpcDatas and hands it to GameUIController.ExecutionGlobRpcData when the scene joins.
 */
[System.Serializable]
public class GlobRpcData
{
    public GlobRpcType Type;
    public object[] Params;
}
