// Stand-in for PlayMaker: an FSM that moves between the states of the table its level gives it (the FSM asset's content) and calls their actions.
using System;
using System.Collections.Generic;
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker
{
	public class FsmState
	{
		public string Name;
		public Action OnEnter, OnUpdate;
		public readonly Dictionary<string, string> Transitions = new Dictionary<string, string>();
	}
}

public class PlayMakerFSM : MonoBehaviour
{
	public string FsmName = "FSM";
	// The first state added unless the level names another.
	public string StartState;
	public readonly Dictionary<string, FsmState> States = new Dictionary<string, FsmState>();
	public readonly Dictionary<string, string> GlobalTransitions = new Dictionary<string, string>();
	public string ActiveStateName { get; private set; }
	bool started;

	// onUpdate: the state's every-frame actions.
	public FsmState AddState(string name, Action onEnter = null, Action onUpdate = null)
	{
		FsmState s = new FsmState { Name = name, OnEnter = onEnter, OnUpdate = onUpdate };
		States[name] = s;
		if (StartState == null) StartState = name;
		return s;
	}

	public void AddTransition(string fromState, string eventName, string toState) { States[fromState].Transitions[eventName] = toState; }

	public void AddGlobalTransition(string eventName, string toState) { GlobalTransitions[eventName] = toState; }

	void Start() { Begin(); }

	void Update()
	{
		FsmState s;
		if (ActiveStateName != null && States.TryGetValue(ActiveStateName, out s) && s.OnUpdate != null) s.OnUpdate();
	}

	void Begin()
	{
		if (started) return;
		started = true;
		if (StartState != null) Enter(StartState, "START");
	}

	// An event that the active state has no transition for is dropped, as PlayMaker does; so is any event sent to a destroyed FSM.
	public void SendEvent(string eventName)
	{
		if (this == null) return;
		Begin();
		FsmState cur;
		string to;
		if (ActiveStateName != null && States.TryGetValue(ActiveStateName, out cur) && cur.Transitions.TryGetValue(eventName, out to) || GlobalTransitions.TryGetValue(eventName, out to))
			Enter(to, eventName);
	}

	void Enter(string state, string eventName)
	{
		string from = ActiveStateName;
		ActiveStateName = state;
		Debug.Log("FSM " + FsmName + ": " + (from ?? "(none)") + " -> " + state + " (" + eventName + ")");
		FsmState s;
		if (States.TryGetValue(state, out s) && s.OnEnter != null) s.OnEnter();
	}
}
