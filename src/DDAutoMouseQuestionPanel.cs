/*
 * Shows an addition quiz that hides itself after Awake and writes a new question with answer
 * choices on each Activate. Pressing the choice at the answer index deactivates the panel, and any
 * other index draws a fresh question.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 자동 마우스 확인 퀴즈: 맞히면 닫히고, 틀리면 새 문제가 나온다.
/// </summary>
public class DDAutoMouseQuestionPanel : DDPanel
{
    public static DDAutoMouseQuestionPanel Instance;

    [SerializeField]
    private Text m_questionText;

    [SerializeField]
    private Text[] m_answerTextList;

    /// <summary>
    /// 정답 보기 번호
    /// </summary>
    private int m_answerIdx;

    protected new void Awake()
    {
        base.Awake();

        Instance = this;

        Deactivate();
    }

    public override void Activate()
    {
        base.Activate();

        MakeQuestion();
    }

    /// <summary>
    /// 덧셈 문제와 보기 (보기 하나만 정답)
    /// </summary>
    private void MakeQuestion()
    {
        int a = UnityEngine.Random.Range(1, 10);
        int b = UnityEngine.Random.Range(1, 10);
        m_questionText.text = string.Format(DDLocalizationManager.GetText("AutoMouseQuestionPanel.Question"), a, b);

        m_answerIdx = UnityEngine.Random.Range(0, m_answerTextList.Length);
        for (int i = 0; i < m_answerTextList.Length; i++)
        {
            // Choices step by 2 around the sum, and the true sum sits only at m_answerIdx: for a =
            // 3, b = 4, four choices and m_answerIdx = 1, they read 5, 7, 9, 11.
            m_answerTextList[i].text = (a + b + (i - m_answerIdx) * 2).ToString();
        }
    }

    public void OnAnswerButtonClicked(int idx)
    {
        if (idx == m_answerIdx)
        {
            Deactivate();
        }
        else
        {
            MakeQuestion();
        }
    }
}
