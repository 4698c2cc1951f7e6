/// <summary>
/// Enum of quality tiers numbered from 1: rare, then legendary.
/// </summary>
public enum QualityCategory {
    稀有 = 1,
    传说
}
