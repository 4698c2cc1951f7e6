/// <summary>
/// Enum of seven scroll debuff effects, beginning with suppressing elements at 0.
/// </summary>
public enum ScrollDeBuffCategory {
    压制元素,
    公平命运,
    和平使者,
    恶意之风,
    召唤封停,
    强敌来袭,
    洪水猛兽
}
