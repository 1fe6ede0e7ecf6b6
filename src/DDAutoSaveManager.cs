/*
 * Counts down from m_saveIntervalTime to 0, showing the remaining seconds in the notice text each
 * second, then saves player data to prefs and repeats.
 */
using System;using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class DDAutoSaveManager : MonoBehaviour
{
	#region public properties
    [SerializeField]
    private Text m_saveNoticeText;

    [SerializeField]
    private int m_saveIntervalTime = 30;

    #endregion

    #region methods

    private void Start()
    {
        StartCoroutine(CoIntervalSave());
    }

    private IEnumerator CoIntervalSave()
    {
        // 무한반복!
        while (true)
        {
            // The countdown includes 0, so the default of 30 shows 31 values and saves about every
            // 31 seconds.
            for (int i = m_saveIntervalTime; i >= 0; i--)
            {
                m_saveNoticeText.text = string.Format(DDLocalizationManager.GetText("MainPanel.AutoSaveNotice"), i);

                yield return new WaitForSeconds(1);
            }

            // 세이브!
            DDPlayerData.SaveToPrefs();
        }
    }
    #endregion
}
