/*
 * Phase data that adds one UIResultCareerInfo result to the shared phase fields.
 */
using UnityEngine;

public class UIResultCareerItemInfo : PhaseInfomation {

    public UIResultCareerInfo m_ResultInfo;
}
