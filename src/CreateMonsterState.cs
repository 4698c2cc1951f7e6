/// <summary>
/// Enum of monster-creation phases: idle, fetching data, creating, then finished.
/// </summary>
public enum CreateMonsterState {
    空闲状态,
    获取数据,
    创建怪物,
    创建完毕
}
