/// <summary>
/// A handler that takes one value and returns nothing (Task and TaskManager.TaskState Finished).
/// </summary>
public delegate void OnVoidHandler<T>(T arg);
