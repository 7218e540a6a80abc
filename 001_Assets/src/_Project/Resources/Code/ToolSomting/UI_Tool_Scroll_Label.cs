/*
 * Shows an integer as a row of digit labels that flicker through random digits and then settle one
 * at a time onto the real digits. SetLabelNumber rebuilds the labels and starts the animation.
 * Update then advances a timer, and each time the timer passes the interval, StopCurrentLabel
 * fixes the next label while UpdateScroll keeps randomizing the rest. The label list and the digit
 * list are filled together, so the same index gives a label and its target digit.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_Tool_Scroll_Label : MonoBehaviour
{
    public GameObject ScrollLabelPerfab;

    public int LabelSpace=50;

    private RegistFunction m_CallBack;
    private float m_SpaceTime;
    private float m_SpaceTimer = 0;
    private bool m_IsPlay = false;
    private int CurrentStopIndex = 0;

    List<UILabel> mScrollList = new List<UILabel>();
    List<int> mScrollNumber = new List<int>();

    /**
     * 传入| Int | 需要滚动到的数字
     */
    public void SetLabelNumber(int Value,float SpaceTime, RegistFunction CallBack)
    {
        m_SpaceTime = SpaceTime;
        m_CallBack = CallBack;
        CurrentStopIndex = 0;
        // Old labels are destroyed before the lists are cleared, so a repeat call leaves no
        // leftover children.
        foreach (UILabel tmp_OldLabel in mScrollList)
        {
            Destroy(tmp_OldLabel.gameObject);
        }
        mScrollList.Clear();
        mScrollNumber.Clear();
        StartScroll();

        int tmp_CurrentNumberBit = GetNumberBit(Value);

        for (int i = 0; i < tmp_CurrentNumberBit; i++)
        {
            // Digits come off the least significant end, so index 0 is the ones digit placed
            // farthest right. For 305, the labels get positions 2, 1, 0 with digits 5, 0, 3, and
            // they settle right to left.
            InitNewChild(tmp_CurrentNumberBit - 1 - i, Value % 10);
            Value /= 10;
        }
    }

    /// <summary>
    /// 开始数字滚动
    /// </summary>
    void StartScroll()
    {
        m_IsPlay = true;
    }

    /// <summary>
    /// 数字滚动处理
    /// </summary>
    void Update()
    {
        if ( ! m_IsPlay)
        {
            return;
        }

        m_SpaceTimer += Time.deltaTime;

        if (m_SpaceTimer > m_SpaceTime)
        {
            m_SpaceTimer = 0;
            StopCurrentLabel();
        }

        UpdateScroll();
    }

    /// <summary>
    /// 更新数字滚动
    /// </summary>
    void UpdateScroll()
    {
        // Starting at CurrentStopIndex skips labels that have already settled. After the last one
        // stops, this loop runs zero times.
        for (int i = CurrentStopIndex; i < mScrollList.Count; i++)
        {
            mScrollList[i].text = Random.Range(0, 10).ToString();
        }
    }

    /// <summary>
    /// 停止一个滚动
    /// </summary>
    void StopCurrentLabel()
    {
        mScrollList[CurrentStopIndex].text = mScrollNumber[CurrentStopIndex].ToString();
        CurrentStopIndex++;
        if (CurrentStopIndex >= mScrollList.Count)
        {
            m_IsPlay = false;
            m_CallBack.Invoke(null);
            return;
        }
    }

    /// <summary>
    /// 获取这个数字有几位
    /// </summary>
    int GetNumberBit(int Value)
    {
        // Starting at one makes 0 and every other value below 10 count as one digit.
        int tmp_Count = 1;

        while (Value > 9)
        {
            Value /= 10;
            tmp_Count += 1;
        }

        return tmp_Count;
    }

    #region 初始化LabelScroll相关

    private void InitNewChild(int Pos, int Number)
    {
        UILabel tmp_NewLabel = ((GameObject)Instantiate(ScrollLabelPerfab)).GetComponent<UILabel>();

        OtherTool.FixTransformParent(transform, tmp_NewLabel.transform);
        tmp_NewLabel.transform.localPosition = new Vector3(Pos*LabelSpace, 0, 0);

        mScrollList.Add(tmp_NewLabel);
        mScrollNumber.Add(Number);
    }
    #endregion
}
