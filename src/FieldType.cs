/// <summary>
/// Enum of seven field kinds, among them mud, vortex, portal and cavalry.
/// </summary>
public enum FieldType {
    泥地,
    卫星,
    旋涡,
    魔箭,
    法墙,
    传送门,
    骑兵
}
