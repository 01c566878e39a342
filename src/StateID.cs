/// <summary>
/// States of InteractAnimControl's pointer state machine.
/// </summary>
public enum StateID
{
    MouseEnter,
    MouseExit,
}
