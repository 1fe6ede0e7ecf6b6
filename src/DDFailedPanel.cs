/*
 * A popup that sets itself as the static Instance on Awake; its restart button restarts the scene
 * held in DDScene.CurrentScene.
 */
using UnityEngine;
using UnityEngine.UI;

public class DDFailedPanel : DDPopUpPanel
{
    public static DDFailedPanel Instance;

    protected void Awake()
    {
        base.Awake();

        Instance = this;
    }

    public void OnAdButtonClicked()
    {
    }

    public void OnRestartButtonClicked()
    {
        DDScene.CurrentScene.RestartScene();
    }

    public void OnExitButtonClicked()
    {
    }
}
