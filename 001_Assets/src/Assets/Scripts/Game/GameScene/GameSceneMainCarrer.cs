/*
 * Handles game over in this mode by building the shared result request, attaching career data and
 * sending it whether the race was won or lost, with success taken from the event argument.
 */
using zenvodor.app.scene;
using static zenvodor.protocol.c2ss;
using UnityEngine;

public class GameSceneMainCarrer : GameSceneMainGame
{
	protected override object OnListenGameOver(object pSender)
	{
		mIsRefreshRank = false;

		mCacheIsSendResultToServer = true;

		mIsSuccess = (bool)pSender;

		zenvodor.protocol.c2ss.ReqCalcInstanceResult tSendStruct = GetSendResultStruct();
		tSendStruct.result.unionCarrer = new zenvodor.app.scene.InstanceResult.UnionCarrer();
		// HP is scaled by 100 and truncated, so 0.756 becomes 75.
		tSendStruct.result.unionCarrer.left_hp = (ushort)(m_GameCarPlayer.mCurrentMinHP * 100);
		tSendStruct.result.unionCarrer.total_N2_times = (ushort)m_GameCarPlayer.mCurrentNo2Times;

		SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_CALC_INSTANCE_RESULT, tSendStruct);
		return null;
	}
}
