// Stand-in for Tacticsoft.TableView: a list that asks its data source for its rows and makes every row's cell (no
// virtual scrolling), as children of its own object in row order, each placed below the one before by its height.
// Setting dataSource reloads at the table's next Update, as the library does; ReloadData reloads at once. A reload
// puts the old cells aside, inactive, for GetReusableCell to hand out again.
using System.Collections.Generic;
using UnityEngine;

namespace Tacticsoft
{
    public class TableView : MonoBehaviour
    {
        ITableViewDataSource source;
        bool requiresReload;
        readonly List<TableViewCell> rows = new List<TableViewCell>();
        readonly Dictionary<string, List<TableViewCell>> reusable = new Dictionary<string, List<TableViewCell>>();

        public ITableViewDataSource dataSource
        {
            get => source;
            set
            {
                source = value;
                requiresReload = true;
            }
        }

        /// <summary>The scroll position from the top; nothing is drawn, so it is only kept.</summary>
        public float scrollY { get; set; }

        void Update()
        {
            if (requiresReload) ReloadData();
        }

        public void ReloadData()
        {
            requiresReload = false;
            foreach (TableViewCell cell in rows)
            {
                if (cell == null) continue;
                cell.gameObject.SetActive(false);
                if (!reusable.TryGetValue(cell.reuseIdentifier, out List<TableViewCell> pool))
                {
                    pool = new List<TableViewCell>();
                    reusable[cell.reuseIdentifier] = pool;
                }
                pool.Add(cell);
            }
            rows.Clear();
            int count = source.GetNumberOfRowsForTableView(this);
            float top = 0f;
            for (int row = 0; row < count; row++)
            {
                float height = source.GetHeightForRowInTableView(this, row);
                TableViewCell cell = source.GetCellForRowInTableView(this, row);
                cell.transform.SetParent(transform, false);
                cell.transform.SetAsLastSibling();
                cell.transform.localPosition = new Vector3(0f, -top, 0f);
                if (!cell.gameObject.activeSelf) cell.gameObject.SetActive(true);
                rows.Add(cell);
                top += height;
            }
        }

        /// <summary>A cell put aside by a reload with this identifier, active again, or null.</summary>
        public TableViewCell GetReusableCell(string reuseIdentifier)
        {
            if (!reusable.TryGetValue(reuseIdentifier, out List<TableViewCell> pool)) return null;
            pool.RemoveAll(c => c == null);
            if (pool.Count == 0) return null;
            TableViewCell cell = pool[0];
            pool.RemoveAt(0);
            cell.gameObject.SetActive(true);
            return cell;
        }

        public TableViewCell GetCellAtRow(int row)
        {
            return row >= 0 && row < rows.Count ? rows[row] : null;
        }

        /// <summary>Every row's cell, in row order.</summary>
        public IEnumerable<TableViewCell> GetAllCell()
        {
            return rows.ToArray();
        }
    }
}
