/*
 * While active, this screen-saver panel moves a notice text to a random height between two marker
 * transforms, once every interval. Activate restarts the single looping coroutine, and Awake
 * publishes the panel through the static Instance.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;

public class DDScreenSaverPanel : DDPanel
{
    public static DDScreenSaverPanel Instance;

    [SerializeField]
    private Transform m_noticeTextTransform;
    [SerializeField]
    private Transform m_noticeMinPointTransform;
    [SerializeField]
    private Transform m_noticeMaxPointTransform;
    [SerializeField]
    private float m_noticeShowIntervalTime = 2.0f;

    /// <summary>
    /// Hides the base Awake rather than overriding it, so base.Awake is called explicitly first.
    /// </summary>
    protected new void Awake()
    {
        base.Awake();

        Instance = this;
    }

    public override void Activate()
    {
        base.Activate();

        // Stops any earlier loop so that repeated activation never runs two loops at once.
        StopAllCoroutines();

        StartCoroutine(CoShowNotice());
    }

    private IEnumerator CoShowNotice()
    {
        while (true)
        {
            // Only y changes, while x and z are kept. For example, marker heights of -100 and 200
            // give a y anywhere from -100 to 200.
            m_noticeTextTransform.localPosition = new Vector3(m_noticeTextTransform.localPosition.x, UnityEngine.Random.Range(m_noticeMinPointTransform.localPosition.y, m_noticeMaxPointTransform.localPosition.y), m_noticeTextTransform.localPosition.z);

            // The loop never exits by itself and ends only when the coroutine is stopped.
            yield return new WaitForSeconds(m_noticeShowIntervalTime);
        }
    }
}
