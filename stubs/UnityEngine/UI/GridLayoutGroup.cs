// Stand-in for UnityEngine.UI.GridLayoutGroup: children as cells of one size in rows and columns.
namespace UnityEngine.UI
{
    public class GridLayoutGroup : LayoutGroup
    {
        public enum Corner { UpperLeft = 0, UpperRight = 1, LowerLeft = 2, LowerRight = 3 }

        public enum Axis { Horizontal = 0, Vertical = 1 }

        public enum Constraint { Flexible = 0, FixedColumnCount = 1, FixedRowCount = 2 }

        [SerializeField]
        protected Corner m_StartCorner = Corner.UpperLeft;
        [SerializeField]
        protected Axis m_StartAxis = Axis.Horizontal;
        [SerializeField]
        protected Vector2 m_CellSize = new Vector2(100f, 100f);
        [SerializeField]
        protected Vector2 m_Spacing = Vector2.zero;
        /// <summary>
        /// Unlike Unity, no constraint or constraintCount property exposes this and the next field.
        /// </summary>
        [SerializeField]
        protected Constraint m_Constraint = Constraint.Flexible;
        [SerializeField]
        protected int m_ConstraintCount = 2;

        /// <summary>The corner of the first cell.</summary>
        public Corner startCorner
        {
            get => m_StartCorner;
            set => m_StartCorner = value;
        }

        /// <summary>The direction the cells fill first.</summary>
        public Axis startAxis
        {
            get => m_StartAxis;
            set => m_StartAxis = value;
        }

        public Vector2 cellSize
        {
            get => m_CellSize;
            set => m_CellSize = value;
        }

        public Vector2 spacing
        {
            get => m_Spacing;
            set => m_Spacing = value;
        }

        /// <summary>The engine works out the grid's own preferred height here; nothing in the stand-in reads it.</summary>
        public override void CalculateLayoutInputVertical() { }

        /// <summary>Gives every cell the cell size.</summary>
        public override void SetLayoutHorizontal()
        {
            foreach (RectTransform child in rectChildren)
            {
                child.anchorMin = Vector2.up;
                child.anchorMax = Vector2.up;
                child.sizeDelta = m_CellSize;
            }
        }

        /// <summary>Places the cells: as many columns as the constraint says or the width holds, filling from the start
        /// corner along the start axis.</summary>
        public override void SetLayoutVertical()
        {
            int count = rectChildren.Count;
            if (count == 0) return;
            int columns, rows;
            if (m_Constraint == Constraint.FixedColumnCount)
            {
                columns = Mathf.Max(1, m_ConstraintCount);
                rows = Mathf.CeilToInt(count / (float)columns);
            }
            else if (m_Constraint == Constraint.FixedRowCount)
            {
                rows = Mathf.Max(1, m_ConstraintCount);
                columns = Mathf.CeilToInt(count / (float)rows);
            }
            else
            {
                // With the flexible constraint, this stub always fits columns to the width. When
                // the start axis is vertical, Unity fits rows to the height instead.
                float step = m_CellSize.x + m_Spacing.x;
                float width = rectTransform.rect.width - m_Padding.horizontal + m_Spacing.x;
                columns = step <= 0f ? count : Mathf.Clamp(Mathf.FloorToInt(width / step + 0.001f), 1, count);
                rows = Mathf.CeilToInt(count / (float)columns);
            }
            for (int i = 0; i < count; i++)
            {
                int column = m_StartAxis == Axis.Horizontal ? i % columns : i / rows;
                int row = m_StartAxis == Axis.Horizontal ? i / columns : i % rows;
                if ((int)m_StartCorner % 2 == 1) column = columns - 1 - column;
                if ((int)m_StartCorner / 2 == 1) row = rows - 1 - row;
                SetChildAlongAxis(rectChildren[i], 0, GetStartOffset(0, 0f) + (m_CellSize.x + m_Spacing.x) * column, m_CellSize.x);
                SetChildAlongAxis(rectChildren[i], 1, GetStartOffset(1, 0f) + (m_CellSize.y + m_Spacing.y) * row, m_CellSize.y);
            }
        }
    }
}
