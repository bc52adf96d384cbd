// Stand-in for Tacticsoft.TableViewCell: a row of a TableView; cells with the same reuseIdentifier are reused.
using UnityEngine;

namespace Tacticsoft
{
    public class TableViewCell : MonoBehaviour
    {
        public virtual string reuseIdentifier => GetType().Name;

        public virtual void SetRowNumber(int rowNumber) { }
    }
}
