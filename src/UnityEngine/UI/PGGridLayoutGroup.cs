/*
 * Grid layout that spaces cells evenly across the width. Sizing runs on the horizontal pass and
 * positioning on the vertical pass. The horizontal gap is the larger of the set spacing and the
 * width left after the cells, divided among one more gap than there are columns. That gap also
 * sets the first column's x. With keepSameSpacing, rows use the same gap. Listeners of
 * OnSpacingUpdated learn when the gap changes.
 */
namespace UnityEngine.UI
{
    public class PGGridLayoutGroup : GridLayoutGroup
    {
        [SerializeField]
        protected bool keepSameSpacing = true;

        protected bool isInit;
        /// <summary>
        /// Last computed horizontal gap, updated during the vertical layout pass.
        /// </summary>
        protected float maxSpacingX;
      
        public float MaxSpacingX
        {
            get
            {
                return maxSpacingX;
            }
        }
        
         /// <summary>
         /// Raised only when the computed gap differs from the previous value.
         /// </summary>
         public event LayoutUpdatedEvent OnSpacingUpdated;

        public override void CalculateLayoutInputHorizontal()
        {
            base.CalculateLayoutInputHorizontal();
        }

        public override void SetLayoutHorizontal()
        {
            SetCellsAlongAxis(0);
        }
       
        public override void SetLayoutVertical()
        {
            SetCellsAlongAxis(1);
        }

        private void SetCellsAlongAxis(int axis)
        {
            // Normally a Layout Controller should only set horizontal values when invoked for the horizontal axis
            // and only vertical values when invoked for the vertical axis.
            // However, in this case we set both the horizontal and vertical position when invoked for the vertical axis.
            // Since we only set the horizontal position and not the size, it shouldn't affect children's layout,
            // and thus shouldn't break the rule that all horizontal layout must be calculated before all vertical layout.

            if (axis == 0)
            {
                // Only set the sizes when invoked for horizontal axis, not the positions.
                for (int i = 0; i < rectChildren.Count; i++)
                {
                    RectTransform rect = rectChildren[i];

                    // Marks these properties as driven by this layout so the editor does not let
                    // them be edited by hand.
                    m_Tracker.Add(this, rect,
                        DrivenTransformProperties.Anchors |
                        DrivenTransformProperties.AnchoredPosition |
                        DrivenTransformProperties.SizeDelta);

                    // Anchoring at the top-left corner means the positions set later are measured
                    // from the parent's top-left.
                    rect.anchorMin = Vector2.up;
                    rect.anchorMax = Vector2.up;
                    rect.sizeDelta = cellSize;
                }
                
                return;
            }
            
            float width = rectTransform.rect.size.x;
            float height = rectTransform.rect.size.y;

            int cellCountX = 1;
            int cellCountY = 1;
            if (m_Constraint == Constraint.FixedColumnCount)
            {
                cellCountX = m_ConstraintCount;
                // The 0.001 stops float error from rounding up. For example, 6 children in 3
                // columns gives 2.0 and 2 rows, while 7 children gives 3 rows.
                cellCountY = Mathf.CeilToInt(rectChildren.Count / (float)cellCountX - 0.001f);
            }
            else if (m_Constraint == Constraint.FixedRowCount)
            {
                cellCountY = m_ConstraintCount;
                cellCountX = Mathf.CeilToInt(rectChildren.Count / (float)cellCountY - 0.001f);
            }
            else
            {
                if (cellSize.x + spacing.x <= 0)
                    cellCountX = int.MaxValue;
                else
                    cellCountX = Mathf.Max(1, Mathf.FloorToInt((width - padding.horizontal + spacing.x + 0.001f) / (cellSize.x + spacing.x)));

                if (cellSize.y + spacing.y <= 0)
                    cellCountY = int.MaxValue;
                else
                    cellCountY = Mathf.Max(1, Mathf.FloorToInt((height - padding.vertical + spacing.y + 0.001f) / (cellSize.y + spacing.y)));
            }

            // The start corner values go UpperLeft 0, UpperRight 1, LowerLeft 2, LowerRight 3. So
            // cornerX is 1 for right corners and cornerY is 1 for lower corners.
            int cornerX = (int)startCorner % 2;
            int cornerY = (int)startCorner / 2;

            int cellsPerMainAxis, actualCellCountX, actualCellCountY;
            if (startAxis == Axis.Horizontal)
            {
                cellsPerMainAxis = cellCountX;
                // Clamping to the child count keeps the columns used to the number of children,
                // for example 2 children in a 4-column grid use 2.
                actualCellCountX = Mathf.Clamp(cellCountX, 1, rectChildren.Count);
                actualCellCountY = Mathf.Clamp(cellCountY, 1, Mathf.CeilToInt(rectChildren.Count / (float)cellsPerMainAxis));
            }
            else
            {
                cellsPerMainAxis = cellCountY;
                actualCellCountY = Mathf.Clamp(cellCountY, 1, rectChildren.Count);
                actualCellCountX = Mathf.Clamp(cellCountX, 1, Mathf.CeilToInt(rectChildren.Count / (float)cellsPerMainAxis));
            }

            Vector2 requiredSpace = new Vector2(
                actualCellCountX * cellSize.x + (actualCellCountX - 1) * spacing.x,
                actualCellCountY * cellSize.y + (actualCellCountY - 1) * spacing.y
                );
            // Only the y offset is used when placing children. The x position comes from the
            // computed gap.
            Vector2 startOffset = new Vector2(
                GetStartOffset(0, requiredSpace.x),
                GetStartOffset(1, requiredSpace.y)
                );

            // Width 500 with 3 columns of 100 and spacing 10 gives max(10, 200/4) = 50, so the x
            // positions are 50, 200 and 350, with 50 left at the right edge.
            float maxSpaceX = Mathf.Max(spacing.x, (width - actualCellCountX * cellSize.x) / (actualCellCountX + 1));
            
            if (maxSpacingX != maxSpaceX)
            {
                maxSpacingX = maxSpaceX;
                if (OnSpacingUpdated != null)
                {
                    OnSpacingUpdated();
                }
            }

            Vector2 spacingV = new Vector2(maxSpacingX, keepSameSpacing ? maxSpacingX : spacing.y);
            

            for (int i = 0; i < rectChildren.Count; i++)
            {
                int positionX;
                int positionY;
                if (startAxis == Axis.Horizontal)
                {
                    // For a horizontal start axis, with 3 columns, child 4 goes to column 1, row
                    // 1.
                    positionX = i % cellsPerMainAxis;
                    positionY = i / cellsPerMainAxis;
                }
                else
                {
                    positionX = i / cellsPerMainAxis;
                    positionY = i % cellsPerMainAxis;
                }

                // Mirroring the index fills the grid from the right or bottom when the start
                // corner is on that side.
                if (cornerX == 1)
                    positionX = actualCellCountX - 1 - positionX;
                if (cornerY == 1)
                    positionY = actualCellCountY - 1 - positionY;

                // The x position starts one gap in from the left edge and steps by cell width plus
                // gap.
                SetChildAlongAxis(rectChildren[i], 0, maxSpacingX + (cellSize[0] + spacingV[0]) * positionX,
                    cellSize[0]);
                SetChildAlongAxis(rectChildren[i], 1, startOffset.y + (cellSize[1] + spacingV[1]) * positionY,
                    cellSize[1]);
            }
        }
    }
}
