/*
 * Ability subclass that adds no members, so it behaves as its base.
 */
using UnityEngine;

public class Blazing : Ability
{
    #region 方法

    #endregion
}
