namespace RallaLia
{
    /// <summary>
    /// The gaze reticle's shown state. The reticle itself is drawn by the VR SDK.
    /// </summary>
    public static class VRUtil
    {
        private static bool reticleDisplayable = true;

        public static void DisplayOrHideReticle(bool display)
        {
            reticleDisplayable = display;
        }

        public static bool ReticleDisplayable()
        {
            return reticleDisplayable;
        }
    }
}
