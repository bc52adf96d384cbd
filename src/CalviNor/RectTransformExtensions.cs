using UnityEngine;

namespace CalviNor
{
    /// <summary>
    /// Size and placement helpers for UI rectangles. Sizes are the sizeDelta, which is the size
    /// itself for the fixed anchors the callers use.
    /// </summary>
    public static class RectTransformExtensions
    {
        public static float GetWidth(this RectTransform self)
        {
            return self.sizeDelta.x;
        }

        public static float GetHeight(this RectTransform self)
        {
            return self.sizeDelta.y;
        }

        public static void SetHeight(this RectTransform self, float height)
        {
            self.sizeDelta = new Vector2(self.sizeDelta.x, height);
        }

        public static Vector2 GetSize(this RectTransform self)
        {
            return self.sizeDelta;
        }

        public static void SetSize(this RectTransform self, Vector2 size)
        {
            self.sizeDelta = size;
        }

        /// <summary>
        /// Anchors the rectangle to a point of its parent's edge and places it offset from there,
        /// e.g. BottomLeft with (200, 90) sits 200 right of the bottom-left corner and 90 up. With
        /// autoPivot the pivot moves to the same point, so the offset measures from its own
        /// corner instead of its centre. Custom keeps the place it has.
        /// </summary>
        public static void SetAlignment(this RectTransform self, SpriteAlignment alignment, Vector3 offset, bool autoPivot)
        {
            Vector2 point;
            switch (alignment)
            {
                case SpriteAlignment.BottomLeft:
                    point = new Vector2(0f, 0f);
                    break;
                case SpriteAlignment.BottomCenter:
                    point = new Vector2(0.5f, 0f);
                    break;
                case SpriteAlignment.BottomRight:
                    point = new Vector2(1f, 0f);
                    break;
                default:
                    // Custom; the popups align buttons along the bottom edge only.
                    return;
            }

            self.anchorMin = point;
            self.anchorMax = point;
            if (autoPivot)
            {
                self.pivot = point;
            }
            self.anchoredPosition3D = offset;
        }
    }
}
