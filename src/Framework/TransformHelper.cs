using UnityEngine;

namespace Helper
{
    public static class TransformHelper
    {
        /// <summary>
        /// Looks at the direct children first, inactive ones included, then searches each child's
        /// subtree in order. Null when no descendant has the name.
        /// </summary>
        public static Transform FindChildByName(this Transform parent, string name)
        {
            for (int i = 0; i < parent.childCount; i++)
            {
                if (parent.GetChild(i).name == name)
                {
                    return parent.GetChild(i);
                }
            }
            for (int i = 0; i < parent.childCount; i++)
            {
                Transform child = FindChildByName(parent.GetChild(i), name);
                if (child != null)
                {
                    return child;
                }
            }
            return null;
        }

        /// <summary>
        /// An euler angle as a signed angle in (-180, 180], so 340 becomes -20.
        /// </summary>
        public static float CheckAngle(Transform transform, float angle)
        {
            angle %= 360;
            if (angle > 180)
            {
                angle -= 360;
            }
            else if (angle <= -180)
            {
                angle += 360;
            }
            return angle;
        }
    }
}
