/*
 * Intro scene that reveals localized story lines one at a time. It then marks the intro as played
 * and shows a blinking warning and a start button that loads MainScene. The start button stops the
 * reveal before switching scenes, and a test flag skips the scene entirely.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class DDIntroScene : DDScene {
	public static DDIntroScene Instance;

	[SerializeField]
	private Button m_startButton;
	public Text m_startButtonText;
	public Text m_warningText;
	[SerializeField]
	private Image m_introImage;
	[SerializeField]
	private Text m_introText;
	[SerializeField]
	private float m_introIntervalTime = 1f;
	[SerializeField]
	private int m_introCount;

	[SerializeField]
	private Sprite[] m_introSpriteList;

	protected void Awake() {
		base.Awake();

		Instance = this;

		m_startButtonText.text = DDLocalizationManager.GetText("Intro.Start");
		m_warningText.text = DDLocalizationManager.GetText("Intro.Warning");

		m_startButton.gameObject.SetActive(false);
		m_introText.text = string.Empty;
		m_warningText.enabled = false;

		// The warning fades between transparent and opaque in a one-second ping-pong loop; the
		// text stays hidden until the reveal enables its component.
		iTween.FadeFrom(m_warningText.gameObject, iTween.Hash("alpha", 0, "amount", 1, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong, "time", 1));

		// With the test flag set, the scene switches to MainScene straight away.
		if(DDGameManager.Instance.m_skipIntroSceneForTest) {
			ChangeScene("MainScene");
		}
	}

	protected void Start() {
		StartCoroutine(CoIntroPlay());
	}

	/// <summary>
	/// After each interval, appends the next line under the keys "Intro.00", "Intro.01" and so on,
	/// separated by three line breaks; i = 12 gives "Intro.12". It then marks the intro played,
	/// enables the warning and shows the start button one second later.
	/// </summary>
	private IEnumerator CoIntroPlay() {
		yield return new WaitForSeconds(m_introIntervalTime);
		for(int i = 0; i < m_introCount; i++) {
			m_introText.text += "\r\n\r\n\r\n" + DDLocalizationManager.GetText("Intro." + i.ToString().PadLeft(2, '0'));
			yield return new WaitForSeconds(m_introIntervalTime);
		}
		
		DDPlayerManager.Instance.SetIntroPlayed();
		m_warningText.enabled = true;

		yield return new WaitForSeconds(1f);
		m_startButton.gameObject.SetActive(true);

		yield return null;
	}

	public void ToMainScene() {
		ChangeScene("MainScene");
	}

	#region 버튼 할당 함수 모음
	public void OnSkipButtonClicked() {
		ToMainScene();
	}
	/// <summary>
	/// Disabling the button and stopping the reveal coroutine keeps a second tap or a later reveal
	/// step from running during the scene change.
	/// </summary>
	public void OnStartButtonClicked() {
		m_startButton.interactable = false;
		StopAllCoroutines();
		ToMainScene();
	}
	#endregion
}
