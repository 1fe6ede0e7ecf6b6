/*
 * Abstract panel that keeps inspector-set shutter times, easing and sounds, and leaves opening,
 * closing and instant closing to subclasses; the public calls only start their coroutines.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 닫을시나 열시 이벤트만 재정의가 가능한 패널.
/// </summary>
public abstract class DDShutterPanel : DDPanel
{
    /// <summary>
    /// Assigned in Awake, so it points at whichever instance awoke last.
    /// </summary>
    public static DDShutterPanel Instance = null;
    [SerializeField]
    protected float m_shutterOpenTime;

    [SerializeField]
    protected iTween.EaseType m_shutterOpenEaseType;

    [SerializeField]
    protected float m_shutterCloseTime;

    [SerializeField]
    protected iTween.EaseType m_shutterCloseEaseType;

    [SerializeField]
    protected AudioClip m_openSound;

    [SerializeField]
    protected AudioClip m_closeSound;

    #region public virtual
    protected void Awake ()
    {
        // Runs DDPanel's Awake before publishing this instance.
        base.Awake ();
        Instance = this;
    }
    public void OpenShutter()
    {
        // Each call starts a separate coroutine, so repeated calls can overlap.
        StartCoroutine (CoOpenShutter());
    }

    public void CloseShutter ()
    {
        StartCoroutine (CoCloseShutter());
    }

    public abstract IEnumerator CoOpenShutter ();

    public abstract IEnumerator CoCloseShutter ();

    public abstract void CloseShuterImmediately();
    #endregion
}
