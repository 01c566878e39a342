namespace VR_SerialPort
{
    /// <summary>
    /// The mouse button a CameraOperation handler gets; left is 0, as UIOperation reads it.
    /// </summary>
    public enum MOUSEBUTTON
    {
        MOUSE_NONE = -1,
        MOUSE_LEFT = 0,
        MOUSE_RIGHT = 1,
    }
}
