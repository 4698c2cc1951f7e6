/// <summary>
/// Enum of currencies plus an ad option; End follows these four kinds and equals 4.
/// </summary>
public enum CurrencyType {
    金币,
    钻石,
    点券,
    广告,
    End
}
