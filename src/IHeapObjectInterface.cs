/// <summary>
/// Interface of three parameterless hooks named for init, pop and push steps.
/// </summary>
public interface IHeapObjectInterface {
    void OnInit();
    void OnPop();
    void OnPush();
}
