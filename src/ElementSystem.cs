/// <summary>
/// Enum of six element kinds: wind, fire, thunder, metal, water and earth.
/// </summary>
public enum ElementSystem {
    风,
    火,
    雷电,
    金,
    水,
    土
}
