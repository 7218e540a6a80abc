/*
 * Lays out car objects in a row under m_CarRoot, m_CarSpace apart on x. A car is selected by
 * sliding the root the opposite way, so the chosen car sits at the root's parent origin. m_CarList
 * order is the row order and m_CurrentPos indexes it. The setters take any position, so callers
 * check GetIsMoveLeft and GetIsMoveRight first. Singleton returns whichever instance last ran
 * Awake.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// UICarPort, 主界面场景里的车库: 玩家的车一字排开, 当前的车在镜头前; 左右移动换车.
/// </summary>
public class UICarPort : Controller
{
    public Transform m_CarRoot;
    public float m_CarSpace = 10f;

    public bool mIsInit = false;

    protected List<UICarPortCar> m_CarList = new List<UICarPortCar>();
    protected int m_CurrentPos = 0;

    private static UICarPort m_Instance;

    public static UICarPort Singleton()
    {
        return m_Instance;
    }

    protected virtual void Awake()
    {
        m_Instance = this;
    }

    /// <summary>
    /// 按玩家车库里的车排开; vPos 为 -1 时停在玩家当前选的车.
    /// </summary>
    public void InitCarPortWithPos(int vPos)
    {
        // Destroys the previous car objects first, so repeated calls rebuild the row instead of
        // appending to it.
        ClearCars();
        DataUserCarPort tCarPort = DataUserManager.Singleton().GetUserCarPort();
        foreach (DataCarInfo tData in tCarPort.m_CarPortInfo.Values)
        {
            AddCar(tData);
        }
        // -1 picks the selected car. If no car is selected, or the selected car is not in the row,
        // the position falls back to 0 through the Max below.
        if (vPos == -1)
        {
            DataCarInfo tCurrent = tCarPort.GetCurCarData();
            vPos = tCurrent != null ? GetPosByCarID(tCurrent.m_CarID) : 0;
        }
        SetMovePos(Mathf.Max(vPos, 0));
        mIsInit = true;
    }

    protected void ClearCars()
    {
        foreach (UICarPortCar tCar in m_CarList)
        {
            Destroy(tCar.gameObject);
        }
        m_CarList.Clear();
        m_CurrentPos = 0;
    }

    protected UICarPortCar AddCar(DataCarInfo vData)
    {
        GameObject tObj = new GameObject("Car_" + vData.m_CarID);
        tObj.transform.parent = m_CarRoot;
        // Each new car goes one spacing past the last; for example, the third car with spacing 10
        // sits at x = 20.
        tObj.transform.localPosition = new Vector3(m_CarList.Count * m_CarSpace, 0, 0);
        UICarPortCar tCar = tObj.AddComponent<UICarPortCar>();
        tCar.InitWithData(vData);
        m_CarList.Add(tCar);
        return tCar;
    }

    public UICarPortCar GetCurrentCar()
    {
        // Returns null for an empty row or for a position past the end.
        return m_CurrentPos < m_CarList.Count ? m_CarList[m_CurrentPos] : null;
    }

    public int GetCurrentPos()
    {
        return m_CurrentPos;
    }

    public int GetCarCount()
    {
        return m_CarList.Count;
    }

    public int GetPosByCarID(uint vCarID)
    {
        for (int i = 0; i < m_CarList.Count; i++)
        {
            // Matches on the config TypeId; if a car type appears twice, the first match wins.
            if (m_CarList[i].m_CarConfig.TypeId == vCarID)
                return i;
        }
        return -1;
    }

    public UICarPortCar GetPortWithCarID(uint vCarID)
    {
        int tPos = GetPosByCarID(vCarID);
        return tPos == -1 ? null : m_CarList[tPos];
    }

    /// <summary>
    /// 把第 vPos 辆车移到镜头前.
    /// </summary>
    public void SetMovePos(int vPos)
    {
        m_CurrentPos = vPos;
        // Moving the root by -vPos spacings puts car vPos at the origin; for example, position 2
        // with spacing 10 moves the root to x = -20.
        m_CarRoot.localPosition = new Vector3(-vPos * m_CarSpace, 0, 0);
    }

    public bool GetIsMoveLeft()
    {
        return m_CurrentPos > 0;
    }

    public bool GetIsMoveRight()
    {
        return m_CurrentPos < m_CarList.Count - 1;
    }

    public void SetMoveLeft()
    {
        SetMovePos(m_CurrentPos - 1);
    }

    public void SetMoveRight()
    {
        SetMovePos(m_CurrentPos + 1);
    }

    public void EnableShow()
    {
        m_CarRoot.gameObject.SetActive(true);
    }

    public void DisableShow()
    {
        m_CarRoot.gameObject.SetActive(false);
    }

    /// <summary>
    /// 性能 (评分) 最好的 vCount 辆车的车号; vQuality 为 0 时不限品质.
    /// </summary>
    public List<uint> GetCarWithPerformance(int vCount, uint vQuality)
    {
        return GetCarWithPerformance(vQuality == 0 ? null : new List<uint>() { vQuality }, vCount);
    }

    /// <summary>
    /// 品质在 vQualityList 里 (null 不限) 的车中性能最好的 vCount 辆的车号.
    /// </summary>
    public List<uint> GetCarWithPerformance(List<uint> vQualityList, int vCount = 1)
    {
        List<UICarPortCar> tCars = new List<UICarPortCar>();
        foreach (UICarPortCar tCar in m_CarList)
        {
            if (vQualityList == null || vQualityList.Contains((uint)tCar.m_CarConfig.Quality))
                tCars.Add(tCar);
        }
        // Sorts by score, highest first; List.Sort is unstable, so cars with equal scores have no
        // guaranteed order.
        tCars.Sort((a, b) => b.m_CarParmmeter.GetScore().CompareTo(a.m_CarParmmeter.GetScore()));
        List<uint> tIDs = new List<uint>();
        // Returns fewer than vCount ids when fewer cars match, and an empty list when vCount is 0
        // or less.
        for (int i = 0; i < tCars.Count && i < vCount; i++)
        {
            tIDs.Add(tCars[i].m_CarConfig.TypeId);
        }
        return tIDs;
    }
}
