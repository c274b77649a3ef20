/*
 * Each frame, sets the fill's right anchor to the progress fraction, keeping its vertical anchor.
 */
using System;
using UnityEngine;

namespace Launcher.Launcher.Scripts.UI
{
    public sealed class ProgressBar : MonoBehaviour
    {
        public RectTransform fill;
        [Range(0f, 1f)]
        public float progress;

        private void Update()
        {
            // Progress 0.5 puts anchorMax.x at the parent's horizontal midpoint.
            fill.anchorMax = new Vector2(progress, fill.anchorMax.y);
        }
    }
}
