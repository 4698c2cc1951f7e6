/// <summary>
/// Enum for whether a reward can be collected once or many times.
/// </summary>
public enum RewardCollectionCategory {
    单次领取,
    多次领取
}
