/*
 * One global remote call received before the battle scene was ready. RangerHandle keeps these in
 * globRpcDatas and hands each to GameUIController.ExecutionGlobRpcData when the scene joins.
 */
public class GlobRpcData
{
}
