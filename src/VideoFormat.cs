/// <summary>
/// String constants naming video layouts: 360-degree, 180-degree and plane video, each in 2D or 3D
/// arrangements. Because they are const, their values are copied into calling code at compile time.
/// </summary>
public class VideoFormat
    {
        public const string FORMAT_360_2D_OCTAHEDRAL = "360_2D_OCTAHEDRAL";
        public const string FORMAT_360_2D = "360_2D";
        public const string FORMAT_PLANE_2D = "PLANE_2D";
        public const string FORMAT_PLANE_3D_LR = "PLANE_3D_LR";
        public const string FORMAT_PLANE_3D_UD = "PLANE_3D_UD";
        public const string FORMAT_360_3D_LF = "360_3D_LF";
        public const string FORMAT_360_3D_UD = "360_3D_UD";
        public const string FORMAT_180_PLANE = "180_PLANE";
        public const string FORMAT_180_3D_UD = "180_3D_UD";
        public const string FORMAT_180_3D_LF = "180_3D_LF";
        public const string FORMAT_OTC_3D_LF = "OTC_3D_LF";
    }
