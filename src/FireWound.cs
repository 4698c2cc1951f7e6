/*
 * Declares an Ability subclass that adds nothing to Ability's behaviour.
 */
using UnityEngine.UI;
using UnityEngine;

public class FireWound : Ability
{
}
