using System;

/// <summary>
/// A task's name and state, handed to the ITaskEventsHandler callbacks.
/// </summary>
public struct TaskParams
{
    static readonly string[] stateStrings = Enum.GetNames(typeof(TaskDefStates));

    public string Name;
    public TaskDefStates State;

    public void Set(string name, TaskDefStates state)
    {
        Name = name;
        State = state;
    }

    public static string GetStateString(TaskDefStates state)
    {
        int index = (int)state;
        return index >= 0 && index < stateStrings.Length ? stateStrings[index] : state.ToString();
    }
}
