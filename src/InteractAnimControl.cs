/*
 * Scales an item up while the pointer is over it and spins its parent's bg child while it is not,
 * using a small state machine keyed by StateID. Start registers an enter and an exit state and
 * starts in the exit state; pointer events switch between them, and Update calls the current
 * state's Act each frame.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
/// <summary>
/// 互动动画控制
/// </summary>
public class InteractAnimControl : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    StateMachineControl stateMachine = new StateMachineControl();
    // Use this for initialization
    void Start()
    {
        List<Transform> ttt = new List<Transform>();
        // Expects a child named bg under the parent; FindChild returns null otherwise, and the
        // states fail when they touch it.
        ttt.Add(this.transform.parent.FindChild("bg"));
        ttt.Add(this.transform);
        stateMachine.AddState(new MouseEnterState(ttt));
        stateMachine.AddState(new MouseExitState(this.transform.parent.FindChild("bg")));
        stateMachine.InitState(StateID.MouseExit);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        stateMachine.ChangeState(StateID.MouseEnter);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        stateMachine.ChangeState(StateID.MouseExit);
    }
    // Update is called once per frame
    void Update()
    {
        stateMachine.ExecuteState();
    }
}

public abstract class State
{
    public StateID ID;
    public abstract void Enter();

    public abstract void Act();

    public abstract void Exit();
}

public class MouseEnterState : State
{
    List<Transform> mtf;
    public MouseEnterState(List<Transform> tf)
    {
        mtf = tf;
        ID = StateID.MouseEnter;
    }
    public override void Enter()
    {
        for (int i = 0; i < mtf.Count; i++)
        {
            mtf[i].localScale = new Vector3(1.1f, 1.1f, 1.1f);
        }
    }

    public override void Act()
    {
        
    }

    public override void Exit()
    {
        for (int i = 0; i < mtf.Count; i++)
        {
            mtf[i].localScale = Vector3.one;
        }
    }
}
public class MouseExitState : State
{
    Transform mtf;
    public MouseExitState(Transform tf)
    {
        ID = StateID.MouseExit;
        mtf = tf;
    }
    public override void Enter()
    {
        mtf.localScale = Vector3.one;
    }

    public override void Act()
    {
        // Spins about z at 200 degrees per second with x and y forced to 0; the enter state stops
        // the spin and the angle is kept.
        mtf.eulerAngles = new Vector3(0, 0, mtf.eulerAngles.z + Time.deltaTime * 200);
    }

    public override void Exit()
    {
       
    }
}
public class StateMachineControl
{
    public State CurrentState;

    public Dictionary<StateID, State> dictionary = new Dictionary<StateID, State>();

    public void AddState(State state)
    {
        // A second state with the same ID is ignored, and the first one is kept.
        if (!dictionary.ContainsKey(state.ID))
        {
            dictionary.Add(state.ID, state);
        }
    }

    public void RemoveState(State state)
    {
        if (dictionary.ContainsKey(state.ID))
        {
            dictionary.Remove(state.ID);
        }
    }

    public void InitState(StateID id)
    {
        // Must run before ChangeState or ExecuteState, which use CurrentState without a null
        // check; later calls have no effect.
        if (CurrentState == null)
        {
            CurrentState = dictionary[id];
            CurrentState.Enter();
        }
    }

    public void ChangeState(StateID id)
    {
        // Asking for the current state does nothing, so repeated enter events do not rerun Enter;
        // an unregistered id throws KeyNotFoundException.
        if (CurrentState.ID != id)
        {
            CurrentState.Exit();
            CurrentState = dictionary[id];
            CurrentState.Enter();
        }
    }

    public void ExecuteState()
    {
        CurrentState.Act();
    }
}
