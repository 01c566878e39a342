/// <summary>
/// Told by MovieException of every error set or cleared. Init adds the handler to
/// MovieException.exceptionHandlers and End removes it.
/// </summary>
public interface IExceptionHandler
{
    bool exceptionMode { get; set; }
    void End();
    void Init();
    void SetExceptionMode(ErrorInfo error);
}
