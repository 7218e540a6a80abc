/*
 * Shows rows that a delegate component supplies. It finds the delegate's row count, row objects
 * and click handler by method name through reflection. Rows are laid top-down, m_CellHeight apart.
 * Setting m_Delegate rebuilds the list at once. Each existing child is offered back for reuse, and
 * a replaced child is destroyed. Children beyond the count are hidden.
 */
using System.Reflection;
using UnityEngine;

/// <summary>
/// YWScrollView, 表格式的滚动列表: 行数 (CellCount), 每行的物体 (CellGameObject) 和点击一行
/// (CellClickedAtIndex) 都问它的 m_Delegate (按名字调用 m_Delegate 的这几个方法); 行从上往下排, 每行 m_CellHeight 高.
/// </summary>
public class YWScrollView : MonoBehaviour
{
    public float m_CellHeight = 100f;

    private MonoBehaviour _Delegate;

    public MonoBehaviour m_Delegate
    {
        get { return _Delegate; }
        set
        {
            _Delegate = value;
            // Assigning a delegate rebuilds the rows right away.
            ReloadData();
        }
    }

    private object CallDelegate(string vMethod, params object[] vArgs)
    {
        // Non-public methods are found too. A method that is not there yields null instead of
        // throwing.
        MethodInfo tMethod = _Delegate.GetType().GetMethod(vMethod, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        return tMethod == null ? null : tMethod.Invoke(_Delegate, vArgs);
    }

    /// <summary>
    /// 按 m_Delegate 重建所有的行; 已有的行物体交给 CellGameObject 重用.
    /// </summary>
    public void ReloadData()
    {
        object tCount = CallDelegate("CellCount");
        // A missing CellCount means zero rows. When present, its result must be an int.
        int tCellCount = tCount == null ? 0 : (int)tCount;
        for (int i = 0; i < tCellCount; i++)
        {
            GameObject tOld = i < transform.childCount ? transform.GetChild(i).gameObject : null;
            GameObject tCell = (GameObject)CallDelegate("CellGameObject", tOld, i);
            if (tCell == null)
                continue;
            if (tCell != tOld)
            {
                if (tOld != null)
                {
                    tOld.transform.parent = null;
                    Destroy(tOld);
                }
                tCell.transform.parent = transform;
                tCell.transform.SetSiblingIndex(i);
                tCell.transform.localScale = Vector3.one;
            }
            // With a height of 100, row 3 sits at y = -300.
            tCell.transform.localPosition = new Vector3(0, -i * m_CellHeight, 0);
            tCell.SetActive(true);
            // The copy gives each click handler its own row index rather than the loop's final
            // value.
            int tIndex = i;
            UIEventListener.Get(tCell).onClick = delegate (GameObject vCell) { CallDelegate("CellClickedAtIndex", vCell, tIndex); };
        }
        // Surplus rows are hidden, not destroyed, so a later reload can reuse them.
        for (int i = tCellCount; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
    }
}
