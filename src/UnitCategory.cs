/// <summary>
/// Enum of unit kinds: minion, elite, boss, package, element and magic tower.
/// </summary>
public enum UnitCategory {
    喽啰,
    精英,
    首领,
    包裹,
    元素,
    魔塔
}
