/*
 * Rank columns that are uploaded by name (ToString) to the rank API.
 */
public enum ASBtEnumeration
{
    FightingStrength
}
