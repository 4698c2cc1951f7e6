/// <summary>
/// Single-member enum of scroll buffs, holding only the emergency shutdown effect.
/// </summary>
public enum ScrollAddBuffCategory {
    紧急关停
}
