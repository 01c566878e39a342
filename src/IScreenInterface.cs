/// <summary>
/// A movie screen registered with MovieScreenMgr under its space and format.
/// </summary>
public interface IScreenInterface
{
    void ResetMesh();
    void SetNone();
    void Init();
    void ActivateSelf();
    void SetVRMode(bool mode);
    void BindMediaPlayer(CinemaPlayer moviePlayer);
    void End();
    void SetCameraState();
    void MovieEnd();
}
