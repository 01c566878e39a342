/*
 * A Behavior whose Eval does nothing; GoToSpidercamBehavior does the Spidercam camera switch.
 */
using UnityEngine;

namespace SoccerVR
{
    public class SpidercamBehavior : Behavior
    {
        public override void Eval()
        {

        }
    }
}
