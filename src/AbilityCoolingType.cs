/// <summary>
/// Two-member enum choosing between a private cooldown and a shared cooldown.
/// </summary>
public enum AbilityCoolingType {
    私有冷却,
    公有冷却
}
