/// <summary>
/// Kinds of usage records, with End last at 6 after the six real kinds.
/// </summary>
public enum UsageRecordType {
    卷轴使用,
    击杀首领,
    普通卷轴,
    高级卷轴,
    普通精灵,
    高级精灵,
    End
}
