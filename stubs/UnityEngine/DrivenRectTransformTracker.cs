// Stand-ins for UnityEngine.DrivenRectTransformTracker and DrivenTransformProperties: the engine uses them only to
// lock driven values in its editor, so here they record nothing.
using System;

namespace UnityEngine
{
    [Flags]
    public enum DrivenTransformProperties
    {
        None = 0,
        AnchoredPosition = 1 << 0,
        Anchors = 1 << 1,
        SizeDelta = 1 << 2
    }

    public struct DrivenRectTransformTracker
    {
        public void Add(Object driver, RectTransform rectTransform, DrivenTransformProperties drivenProperties) { }

        public void Clear() { }
    }
}
