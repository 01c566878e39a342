/*
 * Maps a 0–1 slider rate onto a circular arc and back, and reacts to gaze near points on that arc.
 * The arc belongs to a circle of Radius whose centre, circlePoint, sits below the local origin so
 * that the arc spans AngleFOV degrees. OnInit, or selecting the object in the editor, must run
 * before position lookups because it sets that centre. circlePoint is static, so every instance
 * and the static CalculateRateFromPoint share the centre that was set last. The gaze methods turn
 * both the gaze and an event point into rates, then push event points away from the gaze or
 * enlarge them near it.
 */
using UnityEngine;
using System; //For using TimeSpan Type
using System.Collections.Generic;

namespace SoccerVR
{
    public class ArchSliderCalculator : MonoBehaviour
    {
        /// <summary>
        /// Static, so it is shared by every instance; the latest OnInit or gizmo draw overwrites it
        /// for all of them.
        /// </summary>
        private static Vector3 circlePoint = Vector3.zero;
        public Vector2 SizeVector;

        /// <summary>
        /// Cosine of half the FOV. Multiplied by Radius, it gives how far the circle centre sits
        /// below the origin.
        /// </summary>
        private float stringRadiusRate;
        private readonly float _RadRate = Mathf.Deg2Rad;

        public float AngleFOV = 90; // Field of View

        public float Radius = 500; //Circle Radius

        public TimeSpan TotalDuation = TimeSpan.FromMilliseconds(1); //Slider Total Duration

        public TimeSpan StartTime = TimeSpan.FromMilliseconds(1);

        public float GazeRadius = 2f; //Gazing congefing

        public float MaxZoomFactor = 2f;
        public float ForceFactor = 1f; //Repulsive force

        public float GazeOuterRadiusRate = 0.3f; //true radius with gizmo 
        public float GazeCoreRadiusRate = 0.1f; //true radius with gizmo 
        public float ArchOffset = 0.1f;

        [SerializeField]
        private List<Vector3> gizmoPointLocation = new List<Vector3>();

        public Color32 color = Color.white;
        public int SplitFactor = 8;

        public void OnInit(TimeSpan totalDuration, float archOffset)
        {
            TotalDuation = totalDuration;
            ArchOffset = archOffset;
            stringRadiusRate = Mathf.Cos(AngleFOV * .5f * _RadRate);
            // With FOV 90 and Radius 500 the centre is (0, -353.6), so both ends of the arc land
            // at y = 0.
            circlePoint = new Vector3(0, -stringRadiusRate * Radius);
        }

        void Start()
        {

        }

        void OnDrawGizmosSelected()
        {
            Gizmos.color = color;
            SetGizmoAnchor();
            // Recomputes the centre here so the editor preview works even when OnInit has not run.
            stringRadiusRate = Mathf.Cos(AngleFOV * .5f * _RadRate);
            circlePoint = new Vector3(0, -stringRadiusRate * Radius);
            Gizmos.DrawSphere(circlePoint + this.transform.position, 10);
            // Lines are drawn only when there are three or more points, that is, when SplitFactor
            // is at least 2.
            if (gizmoPointLocation.Count > 2)
            {
                for (int i = 1; i < gizmoPointLocation.Count; i++)
                {
                    Gizmos.DrawLine(CalcuteRotationXAxis(gizmoPointLocation[i - 1] + this.transform.position), CalcuteRotationXAxis(gizmoPointLocation[i] + this.transform.position));
                }
            }
        }

        /// <summary>
        /// Tilts a point about the X axis by this transform's local X rotation. y is split into
        /// y·cos and a part y·sin that is added to z; x is unchanged.
        /// </summary>
        Vector3 CalcuteRotationXAxis(Vector3 x)
        {
            return new Vector3(x.x, x.y * Mathf.Cos(this.transform.localEulerAngles.x * _RadRate), x.y * Mathf.Sin(this.transform.localEulerAngles.x * _RadRate) + x.z);
        }

        private void SetGizmoAnchor()
        {
            gizmoPointLocation.Clear();
            var WidthFactor = Radius * 2;
            // gapDistance / WidthFactor cancels to 1 / SplitFactor. With SplitFactor 8 the rates
            // are 0, 0.125, … 1, which gives nine points.
            var gapDistance = WidthFactor / SplitFactor;
            for (int i = 0; i < SplitFactor + 1; i++)
            {
                var targetPoint = Vector2.zero;
                var fromStart = i * gapDistance;
                var rate = fromStart / WidthFactor;
                gizmoPointLocation.Add(GetPositionFromRate(rate));

            }
        }

        public Vector3 GetPositionFromCurrentTime(TimeSpan time)
        {
            // Guards the division below; a zero duration yields the origin.
            if (TotalDuation == TimeSpan.Zero)
                return Vector3.zero;
            // The rate is not clamped, so a time past TotalDuation gives a rate above 1 and a
            // point past the arc's right end.
            var rate = (float)(time.TotalMilliseconds / TotalDuation.TotalMilliseconds);
            return GetPositionFromRate(rate);
        }

        public Vector3 GetCirclePoint()
        {
            return circlePoint;
        }

        /// <summary>
        /// SliderRate runs from 0 to 1. ArchOffset shifts it so that 0 maps to ArchOffset and 1
        /// stays 1. Example with FOV 90, Radius 500 and ArchOffset 0.1: rate 0 gives x =
        /// 0.1*0.7071*1000 - 353.6, about -282.8, and y = sqrt(250000 - 80000) - 353.6, about 58.8.
        /// </summary>
        public Vector3 GetPositionFromRate(float SliderRate)
        {
            // At rate 1, with the numbers from the summary, x = 353.6 and y = sqrt(125000) - 353.6
            // = 0, which is the arc's right end.
            float NewSliderRate = SliderRate * (1 - ArchOffset) + ArchOffset;
            Vector2 targetPoint = Vector2.zero;
            float rate = Mathf.Sin(AngleFOV * .5f * _RadRate);

            targetPoint.x = NewSliderRate * rate * Radius * 2;
            targetPoint.x -= rate * Radius;

            // Height on the circle above its centre, moved into local space by adding the centre's
            // negative y.
            targetPoint.y = FastSquareRootFloat(Radius * Radius - targetPoint.x * targetPoint.x) + circlePoint.y;
            return targetPoint;
        }
        /**
         * Calcute target point on the X axis
         */
        public static float CalculateRateFromPoint(Vector3 point)
        {
            // The rate is the horizontal part of the direction from the circle centre, mapped from
            // -1..1 to 0..1, so a point straight above the centre gives 0.5. For the arc end
            // (353.6, 0) the direction is (0.707, 0.707), so the rate is 0.854, not 1: this
            // mapping follows the angle, not GetPositionFromRate.
            var fromCenter = point - circlePoint;
            var targetPointDir = fromCenter.normalized;

            var dotValue = Vector3.Dot(targetPointDir, Vector3.left);
            var x = -dotValue * .5f + .5f; //convert to 0 - 1 float value
            return x;
        }

        /**
         *Calculate Gaze value to Slider value;
         * */
        public float OnCalculatePointerArchDistance(Vector3 pos)
        {
            // Distance from pos to the point that GetPointTangent derives for it.
            Vector3 from = GetPointTangent(pos);
            float v = Vector3.Distance(pos, from);
            return v;
        }

        /**
         * Calcuate Gaze Offset; 
         * 
         * */
        public void OnCalcuteEventPointOffset(Vector3 gazePosition, ArchEventPointData EventPoints)
        {
            // The event's ArchPosition is taken as a local arc coordinate. The gaze is brought
            // into local space by removing this transform's position and its X scale.
            float eventPointRate = CalculateRateFromPoint(EventPoints.ArchPosition);
            float gazePointRate = CalculateRateFromPoint((gazePosition - this.transform.position) / this.transform.lossyScale.x);

            float globalOffsetRate = Mathf.Abs(eventPointRate - gazePointRate);
            // Only a gaze inside GazeOuterRadiusRate moves the point; otherwise OffsetRate keeps
            // its previous value.
            if (globalOffsetRate < GazeOuterRadiusRate)
            {
                float sign = 0;
                if (eventPointRate - gazePointRate > 0)
                    sign = 1;

                // Pushes the event point away from the gaze: +1 when it lies at a higher rate, -1
                // when lower. Equal rates push toward +1.
                float IsLeftDirectionSign = 1;
                if (eventPointRate - gazePointRate < 0)
                    IsLeftDirectionSign = -1;

                float distanceToSlider = Mathf.Abs(sign - gazePointRate);
                float curOffsetValue = Mathf.Clamp(1 - distanceToSlider, 0.5f, 1);

                // A closer gaze pushes harder, but the gap never counts as smaller than the core
                // radius. With the defaults a gap of 0.05 clamps to 0.1, so at 60 fps the shift is
                // about 0.0167 × 0.9 = 0.015 per frame.
                float gazeEffectValue = Mathf.Clamp(globalOffsetRate, GazeCoreRadiusRate, GazeOuterRadiusRate);
                var offset = Time.smoothDeltaTime * 1f * (1 - gazeEffectValue) * IsLeftDirectionSign;

                // Clamping keeps the point within the arc's 0–1 range.
                EventPoints.OffsetRate = Mathf.Clamp(eventPointRate + offset, 0, 1);
            }
            return;
        }

        public void OnCalculatePointZoom(Vector3 gazePosition, ArchEventPointData EventPoints)
        {
            // Uses the point's localPosition, whereas the offset method uses ArchPosition.
            float eventPointRate = CalculateRateFromPoint(EventPoints.transform.localPosition);
            float gazePointRate = CalculateRateFromPoint((gazePosition - this.transform.position) / this.transform.lossyScale.x);
            float globalOffsetRate = Mathf.Abs(eventPointRate - gazePointRate);
            if (globalOffsetRate < GazeOuterRadiusRate)
            {
                float gazeEffectValue = Mathf.Clamp(globalOffsetRate * 2, 0, GazeOuterRadiusRate); //Long gaze factor
                // With GazeOuterRadiusRate 0.3, a gap of 0 gives ZoomRatio 2.2, a gap of 0.1 gives
                // 1.4, and any gap of 0.15 or more gives 1.
                float zoomFactor = 4 * (GazeOuterRadiusRate - gazeEffectValue);
                EventPoints.ZoomRatio = 1 + zoomFactor;
            }
            else
                EventPoints.ZoomRatio = 1f;
        }

        public void SetAlignCircleTangent(Transform tran, float offset = 0)
        {
            Vector3 dirVector;
            // The direction from the circle centre to the transform sets how far the transform is
            // tilted from vertical.
            var fromCenter = tran.localPosition - circlePoint;
            dirVector = fromCenter.normalized;

            int sign = 1;
            // Points left of centre rotate counter-clockwise (positive Z) and points on or right
            // of it rotate clockwise, so each tilts along its radius. A point 45° up and to the
            // left gets Z = +45 before the offset.
            if (tran.localPosition.x < 0)
                sign = 1;
            else
                sign = -1;
            float factor = sign * Vector3.Angle(Vector3.up, dirVector);
            // Matching this transform's forward first and then overwriting the local Euler angles
            // leaves only the Z rotation of factor + offset.
            tran.forward = this.transform.forward;
            tran.localEulerAngles = Vector3.forward * (factor + offset);
        }

        private Vector3 GetPointTangent(Vector3 pos)
        {
            // The ratio of |y| to the distance from this transform's local position, scaled by
            // Radius and by the FOV's share of 180°, gives the returned height.
            float distanceRate = Mathf.Abs(pos.y) / Vector3.Distance(pos, this.transform.localPosition);
            float Height = distanceRate * Radius * (AngleFOV / 180);
            // Evaluates to +1 or -1, depending on which side of Radius pos.x lies.
            float OffsetRateFactor = Mathf.Abs(pos.x - Radius) / (pos.x - Radius);
            // Scales pos.x by Height / pos.y, which keeps the point on its line through the local
            // origin, then applies that sign.
            float targetX = OffsetRateFactor * (pos.x * Height / pos.y);
            return new Vector3(targetX, Height, this.transform.localPosition.z);
        }

        /**
         * Math Methods
         * 
         * */
        private float MeanNormalization(float x1, float x2)
        {
            var u = (x1 + x2) / 2;
            return (x1 - u) / Mathf.Abs(x1 - x2);
        }

        /// <summary>
        /// Approximates sqrt(number) as number times an estimate of 1/sqrt(number). The float's
        /// bits are read as an int to seed the estimate, and each of the two lines that refine y is
        /// one Newton step for the reciprocal root. Needs unsafe code enabled. An input of 0
        /// returns 0.
        /// </summary>
        public static unsafe float FastSquareRootFloat(float number)
        {
            int i;
            float x2, y;
            const float quarternaryFactor = 0.5F;
            const float wan = 1.5F;
            x2 = number * quarternaryFactor;
            y = number;

            i = *(int*)&y;
            i = 0x5f3759df - (i >> 1);
            y = *(float*)&i;
            y *= (wan - (x2 * y * y));
            y *= (wan - (x2 * y * y));
            return number * y;
        }
    }
}
