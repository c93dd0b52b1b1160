// Stand-ins of two image effects from Unity's Standard Assets: they hold their settings and draw nothing.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class Bloom : MonoBehaviour { }

    public class MotionBlur : MonoBehaviour
    {
        public float blurAmount = 0.8f;
    }
}
