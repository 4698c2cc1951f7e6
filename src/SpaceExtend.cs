/// <summary>
/// Declares an Ability subclass with no members of its own, so it behaves exactly as the base
/// Ability.
/// </summary>
public class SpaceExtend : Ability
{   
}
