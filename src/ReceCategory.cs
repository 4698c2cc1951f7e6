/// <summary>
/// Three-member enum whose values start at 1 rather than 0.
/// </summary>
public enum ReceCategory {
    小妖精 = 1,
    魔灵,
    宇宙精魄
}
