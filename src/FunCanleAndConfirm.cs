/// <summary>
/// A dialog's cancel or confirm callback, also used for timer callbacks.
/// </summary>
public delegate void FunCanleAndConfirm();
