// Stand-in for Pigeon Coop Toolkit "Better Trails" (SmokeTrail), own code written from how src/ calls it.
using System.Collections.Generic;
using UnityEngine;

namespace PigeonCoopToolkit.Effects.Trails
{
    // A trail: while Emit is on, each frame the object has moved at least the minimum distance adds a point
    // (its position); the oldest points go beyond the maximum.
    public abstract class TrailRenderer_Base : MonoBehaviour
    {
        public bool Emit { get; set; } = true;

        private readonly List<Vector3> mPoints = new List<Vector3>();

        public int PointCount
        {
            get { return mPoints.Count; }
        }

        public void ClearSystem(bool emitState)
        {
            mPoints.Clear();
            Emit = emitState;
        }

        protected abstract float MinPointDistance { get; }
        protected abstract int MaxPoints { get; }

        /// <summary>
        /// Only records positions, and nothing is ever drawn, unlike Better Trails, which renders
        /// the trail.
        /// </summary>
        void Update()
        {
            if (!Emit)
            {
                return;
            }
            Vector3 pos = transform.position;
            if (mPoints.Count > 0)
            {
                float min = MinPointDistance;
                if ((pos - mPoints[mPoints.Count - 1]).sqrMagnitude < min * min)
                {
                    return;
                }
            }
            mPoints.Add(pos);
            int max = Mathf.Max(1, MaxPoints);
            while (mPoints.Count > max)
            {
                mPoints.RemoveAt(0);
            }
        }
    }

    public class SmokeTrail : TrailRenderer_Base
    {
        public int MaxNumberOfPoints = 50;
        public float MinVertexDistance = 0.1f;

        protected override float MinPointDistance
        {
            get { return MinVertexDistance; }
        }

        protected override int MaxPoints
        {
            get { return MaxNumberOfPoints; }
        }
    }
}
