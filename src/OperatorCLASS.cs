/*
 * Holds the operators PluginOpertor collects by reflecting over public fields; the font operator
 * finds a FontEffect under a target and stops it on Exit.
 */
using UnityEngine;

public class OperatorCLASS
{
    public static FontOperatorCLASS _class = new FontOperatorCLASS();
    public class FontOperatorCLASS : IOperator
    {
        private FontEffect _fontEffect;

        /// <summary>
        /// Stay only caches the first FontEffect under target; a new lookup happens after Exit
        /// clears the cache.
        /// </summary>
        public void Stay(GameObject target)
        {
            if (null == _fontEffect)
            {
                _fontEffect = target.GetComponentInChildren<FontEffect>();
            }
            if (null != _fontEffect)
            {
                return;
            }

        }
        public void Exit(GameObject target)
        {
            if (null != _fontEffect)
            {
                _fontEffect.Stop();
                _fontEffect = null;
            }

        }
    }
}
