/*
 * Holds an alignment choice, an auto-pivot flag and an offset, which ButtonFormat inherits.
 */
using UnityEngine;

namespace CalviNor
{
    public class AlignmentObject
    {
        public SpriteAlignment AlignmentMethod;
        public bool IsAutoPivot;
        public Vector3 AlignOffset;
    }
}
