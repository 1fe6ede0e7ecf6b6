/*
 * Shutter panel that slides each shutter object between its open position and the local origin,
 * which is the closed position. The open positions are the local positions recorded in Awake.
 * Closing snaps the shutters to their open positions, tweens them to zero and waits for the close
 * time. Opening tweens them back, waits and deactivates the panel. CloseShuterImmediately places
 * them at zero without a tween.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DDSlideShutterPanel : DDShutterPanel
{
    [SerializeField]
    protected GameObject[] m_shutterList;

    /// <summary>
    /// Index-aligned with m_shutterList. Positions are taken before any tween, so shutters must sit
    /// open in the scene.
    /// </summary>
    protected List<Vector3> m_openShutterPositionList = new List<Vector3>();

    protected void Awake()
    {
        base.Awake();

        for (int i = 0; i < m_shutterList.Length; i++)
        {
            m_openShutterPositionList.Add(m_shutterList[i].transform.localPosition);
        }
    }

    public override IEnumerator CoOpenShutter()
    {
        Activate();

        // 1. 셔터를 열어주는 tween 을 재생

        for (int i = 0; i < m_shutterList.Length; i++)
        {
            iTween.MoveTo(m_shutterList[i], iTween.Hash("position", m_openShutterPositionList[i], "easetype", m_shutterOpenEaseType, "islocal", true, "time", m_shutterOpenTime));
        }

        DDSoundManager.Instance.PlayFx(m_openSound);

        yield return new WaitForSeconds(m_shutterOpenTime);

        // The panel is deactivated only after the open tween time has passed.
        Deactivate();
    }

    public override IEnumerator CoCloseShutter()
    {
        Activate();

        // 2. 셔터를 원래 위치로 되돌림

        for (int i = 0; i < m_shutterList.Length; i++)
        {
            // Shutters are reactivated in case they were hidden, and placed open so the close
            // tween always starts from the same spot.
            m_shutterList[i].SetActive(true);

            m_shutterList[i].transform.localPosition = m_openShutterPositionList[i];
        }

        // 3. 셔터를 닫는 tween 을 재생

        for (int i = 0; i < m_shutterList.Length; i++)
        {
            iTween.MoveTo(m_shutterList[i], iTween.Hash("position", Vector3.zero, "easetype", m_shutterCloseEaseType, "islocal", true, "time", m_shutterCloseTime));
        }

        DDSoundManager.Instance.PlayFx(m_closeSound);

        // Closing leaves the panel active, covering the screen until CoOpenShutter runs.
        yield return new WaitForSeconds(m_shutterCloseTime);
    }

    public override void CloseShuterImmediately()
    {
        Activate();

        for (int i = 0; i < m_shutterList.Length; i++)
        {
            m_shutterList[i].SetActive(true);

            m_shutterList[i].transform.localPosition = Vector3.zero;
        }
    }
}
