using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using admob;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.EventSystems;
using System.Numerics;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;

/// <summary>
/// 메인씬 관리 클래스
/// </summary>
public class DDMainScene : DDScene
{
    /// <summary>
    /// 인스턴스
    /// </summary>
    public static DDMainScene Instance;

    /// <summary>
    /// 기본 배경음
    /// </summary>
    [SerializeField]
    AudioClip m_normalBgm;
   
    /// <summary>
    /// 돈 추가 텀
    /// </summary>
    [SerializeField]
    float m_moneyIntervalTime;

    /// <summary>
    /// 남은 돈 추가 텀
    /// </summary>
    float m_remainMoneyIntervalTime = 0.0f;

    /// <summary>
    /// 남은 소환 시간
    /// </summary>
    float m_remainSummonTime = 0.0f;

    /// <summary>
    /// 남은 스크롤 시간
    /// </summary>
    float m_remainScrollTime = 0.0f;

    /// <summary>
    /// 남은 분신 시간
    /// </summary>
    float m_remainCloneTime = 0.0f;

    /// <summary>
    /// 분노 터치 카운트
    /// </summary>
    int m_rageTouchedCount = 0;

    /// <summary>
    /// Gp 획득 터치 카운트
    /// </summary>
    int m_gpGainTouchedCount = 0;

    /// <summary>
    /// 마지막 EarningBySec 이후 경과된 시간
    /// </summary>
    float m_earningTimeAfterLastEarning = 0;

    /// <summary>
    /// 남은 아이템별 시간 리스트
    /// </summary>
    float[] m_remainBoosterTimeList = new float[(int)BoosterTypes.MaxCount];

    /// <summary>
    /// 남은 기 시간
    /// </summary>
    float m_remainRageTime = 0.0f;

    /// <summary>
    /// 오토 터치 간격 시간
    /// </summary>
    float m_remainAutoTapIntervalTime = 0.0f;

    /// <summary>
    /// 초고속 터치 간격 시간
    /// </summary>
    float m_rapidTapIntervalTime = 0.1f;

    /// <summary>
    /// 초고속 터치 간격 잔여시간
    /// </summary>
    float m_remainRapidTapIntervalTime = 0.0f;

    /// <summary>
    /// 부스터로 인해 추가되는 터치당 수익 비율
    /// </summary>
    public int m_boosterAdditionalBonusRatePerTap = 0;

    /// <summary>
    /// 부스터로 인해 추가되는 초당 수익 비율
    /// </summary>
    public int m_boosterAdditionalBonusRatePerSec = 0;

    /// <summary>
    /// 팻 리스트
    /// </summary>
    [SerializeField]
    GameObject[] m_petList;

    /// <summary>
    /// 터치 효과음
    /// </summary>
    [SerializeField]
    AudioClip m_tapFx;

    /// <summary>
    /// 광고 보상 효과음
    /// </summary>
    [SerializeField]
    AudioClip m_adRewardFx;

    /// <summary>
    /// 피버 구름 오브젝트
    /// </summary>
    [SerializeField]
    GameObject m_feverCloud;

    /// <summary>
    /// 피버 파티클 오브젝트
    /// </summary>
    [SerializeField]
    ParticleSystem m_feverParticle;

    /// <summary>
    /// 초고속 터치 이펙트
    /// </summary>
    [SerializeField]
    GameObject m_rapidTapEffect;

    /// <summary>
    /// 메인 카메라
    /// </summary>
    Camera m_mainCamera;

    /// <summary>
    /// 돈 단위
    /// </summary>
    string m_moneyUnit;

    /// <summary>
    /// 현재 프레임에서 들어온 터치 카운트
    /// </summary>
    int m_touchedCountInThisFrame = 0;

    /// <summary>
    /// 마지막 터치 시간
    /// </summary>
    DateTime m_lastTouchedTime;

    /// <summary>
    /// 초당 수행된 터치 횟수
    /// </summary>
    int m_totalTappedCountInOneSec = 0;

    /// <summary>
    /// 최소 루트박스 스폰 간격 시간
    /// </summary>
    float m_remainMinLootBoxSpawnIntervalTime = 0;

    /// <summary>
    /// 터치시 획득량 표시 텍스트의 출발 기준 포인트
    /// </summary>
    [SerializeField]
    Transform m_earningTextSignPointTransform;

    /// <summary>
    /// 루트박스 나타나는 위치
    /// </summary>
    [SerializeField]
    Transform m_lootBoxDeployPointTransform;

    /// <summary>
    /// 가챠
    /// </summary>
    [SerializeField]
    GameObject m_gachaMachine;

    /// <summary>
    /// 영웅 최대 파워
    /// </summary>
    public float MaxPower { get; set; }

    /// <summary>
    /// 영웅 파워
    /// </summary>
    public float RemainPower { get; set; }

    /// <summary>
    /// 경과 시간
    /// </summary>
    public float ElapsedTime { get; set; }

    /// <summary>
    /// 스테이지당 획득량
    /// </summary>
    public float GainedMoneyInCurrentStage { get; set; }

    /// <summary>
    /// 부스터별 잔여 시간 리스트
    /// </summary>
    public float[] RemainBoosterTimeList
    {
        get { return m_remainBoosterTimeList; }
    }

    /// <summary>
    /// 잔여 소환 시간
    /// </summary>
    public float RemainSummonTime
    {
        get { return m_remainSummonTime; }
    }

    /// <summary>
    /// 잔여 스크롤 시간
    /// </summary>
    public float RemainScrollTime
    {
        get { return m_remainScrollTime; }
    }

    /// <summary>
    /// 잔여 분신 시간
    /// </summary>
    public float RemainCloneTime
    {
        get { return m_remainCloneTime; }
    }

    /// <summary>
    /// 분노 충전 터치 횟수
    /// </summary>
    public int RageTouchedCount
    {
        get { return m_rageTouchedCount; }
    }

    /// <summary>
    /// Gp 획득 터치 횟수
    /// </summary>
    public int GpGainTouchedCount
    {
        get { return m_gpGainTouchedCount; }
    }

    /// <summary>
    /// 남은 기 시간
    /// </summary>
    public float RemainRageTime
    {
        get { return m_remainRageTime; }
    }

    /// <summary>
    /// 처리 로직 함수
    /// </summary>
    protected new void Awake()
    {
        base.Awake();

        // Instance is assigned after base.Awake, so anything base.Awake triggers still sees the
        // previous value of DDMainScene.Instance.
        Instance = this;

        // 메인 카메라 참조
        m_mainCamera = Camera.main;

        // 돈 단위 참조
        m_moneyUnit = DDLocalizationManager.GetText("Common.MoneyUnit");
    }

    // Use this for initialization
    protected new void Start() 
    {
        base.Start();

        // 테스트 모드 : 초고속 터치 무료 설정
        if (DDGameManager.Instance.m_rapidTapPriceFreeForTest)
        {
            DDUpgradeDataManager.GetBoosterInfo(BoosterTypes.RapidTap).Price = 0;
        }

        // 초기값 사용 : 초기 터치 속도 설정
        if (DDGameManager.Instance.m_useInitialValueForTest)
        {
            // This test override runs before m_rapidTapIntervalTime is computed further down in
            // Start, so the overridden speed is the one used.
            DDUpgradeDataManager.GetBoosterInfo(BoosterTypes.RapidTap).EffectValue = DDGameManager.Instance.m_chickenTapSpeedPerSecForTest;
        }

        // 기본 BGM 재생
        DDSoundManager.Instance.PlayBGM(m_normalBgm);

        // 장비 변경
        DDGearManager.Instance.ChangeGearSet(DDPlayerManager.Instance.CurrentGearSet);

        // 전체 객체 갱신 및 출력 메세지 전시
        RefreshAll();

        // 배너 광고 표시
        if (!DDGameManager.Instance.DisableAdsForTest)
        {
            DDAdMobManager.Instance.ShowBanner(AdPosition.BOTTOM_CENTER);
        }

        // 힌트 출력
        DDMainPanel.Instance.HideHint();
        // Only the click tutorial hint is shown at start; any other pending hint type stays hidden
        // after HideHint.
        if (DDPlayerData.NextHintType == HintTypes.ClickTutorial)
        {
            DDMainPanel.Instance.ShowHint(DDPlayerData.NextHintType);
        }

        // 재개 확인
        ResumeCheck();

        // 터치 카운트 리셋 간격
        StartCoroutine(CoTouchCountResetInterval());

        // 초기 터치 속도 기준 러쉬 터치 시간 계산
        m_rapidTapIntervalTime = 1.0f / DDUpgradeDataManager.GetBoosterInfo(BoosterTypes.RapidTap).EffectValue;

        // 게임 시작 로그 전송
        DDGAManager.Instance.LogEvent(GACategoryCodes.Main, GAActionCodes.MainStart, string.Empty, 0);

        // 점수 리포트
        DDSocialManager.Instance.ReportScore(DDPlayerData.GetMainScore());
    }

    /// <summary>
    /// 터치 카운트 리셋 간격
    /// </summary>
    /// <returns>반복자</returns>
    IEnumerator CoTouchCountResetInterval()
    {
        while (true)
        {
            // The per-second tap budget is shared by manual, auto and rapid taps, and this loop
            // resets it once a second. Tap refuses to earn once the count passes
            // MaxTapCountInOneSec.
            m_totalTappedCountInOneSec = 0;

            yield return new WaitForSeconds(1.0f);
        }
    }

    /// <summary>
    /// 자동 마우스 테스트 터치
    /// </summary>
    /// <returns>반복자</returns>
    IEnumerator CoAutoMouseTestTouch()
    {
        while (true)
        {
            yield return null;

            // This fires one manual tap per frame, so it is capped by frame rate and by the
            // per-second tap budget.
            Tap(true);
        }
    }

    /// <summary>
    /// 마지막 터치 시간
    /// </summary>
    public DateTime LastTouchedTime
    {
        get { return m_lastTouchedTime; }
    }

    // Update is called once per frame
    protected new void Update() 
    {
        base.Update();

        ElapsedTime += Time.deltaTime;
        m_remainRageTime -= Time.deltaTime;
        m_remainScrollTime -= Time.deltaTime;
        m_remainMinLootBoxSpawnIntervalTime -= Time.deltaTime;
        m_remainAutoTapIntervalTime -= Time.deltaTime;
        // The per-frame touch count starts again at zero every frame before touches are read.
        m_touchedCountInThisFrame = 0;

        // 터치 체크
        for (int i = 0; i < Input.touchCount; i++)
        {
            // 터치 시
            if (Input.touches[i].phase == TouchPhase.Began)
            {
                // 마지막 터치 시간 임시 로직
                m_lastTouchedTime = DateTime.Now;
                
                // 이번 프레임에서 터치한 횟수
                m_touchedCountInThisFrame++;

                // 자동 마우스 입력 체크
                DDAutoMouseDetector.Instance.CheckTap();

                // 최대 터치 카운트 초과 시
                if (m_touchedCountInThisFrame > DDGameManager.Instance.MaxTouchCountAtOnce)
                {
                    break;
                }

                // UGUI 위에 있는 경우가 아니라면
                if (!EventSystem.current.IsPointerOverGameObject(Input.touches[i].fingerId))
                {
                    // 첫번째 터치에 한해
                    if (i == 0)
                    {
                        // 아이템 클릭은 OnMouseDown을 이용하기 않으므로 여기서 처리
                        Vector3 wp = Camera.main.ScreenToWorldPoint(Input.touches[0].position);
                        Vector2 touchPos = new Vector2(wp.x, wp.y);

                        // A zero direction makes this a point test: it returns whatever 2D
                        // collider lies under the touch.
                        RaycastHit2D hit = Physics2D.Raycast(touchPos, Vector2.zero);
                        if (hit.collider != null)
                        {
                            // DontRequireReceiver lets colliders without a GotIt handler be hit
                            // without a warning.
                            hit.collider.SendMessageUpwards("GotIt", SendMessageOptions.DontRequireReceiver);
                        }
                    }

                    // 터치
                    Tap(true);
                }
                // UGUI 위에 있다면
                else
                {
                    // 타격
                    Tap(false);
                }
            }
        }

        // 오토 터치 간격 계산
        if (m_remainAutoTapIntervalTime <= 0)
        {
            // The auto tap is non-manual, so it never fills the rage gauge. The countdown is reset
            // from player data each time, so upgrades take effect at the next interval.
            Tap(false);
            m_remainAutoTapIntervalTime = DDPlayerData.AutoTapIntervalTime;
        }

        // 초고속 터치 체크
        if (m_remainBoosterTimeList[0] > 0 || m_remainRageTime > 0)
        {
            // The rapid-tap countdown only runs while rapid tapping is active, so a new activation
            // fires at once if the countdown is already at or below zero.
            m_remainRapidTapIntervalTime -= Time.deltaTime;

            // 초고속 터치 실행
            if (m_remainRapidTapIntervalTime <= 0)
            {
                // 초고속 터치는 자동 터치 기능이 동작하지 않음
                Tap(false);

                // 간격 시간 갱신
                m_remainRapidTapIntervalTime = m_rapidTapIntervalTime;
            }

            // 초고속 터치 이펙트 출력
            if (!m_rapidTapEffect.activeSelf)
            {
                m_rapidTapEffect.SetActive(true);
            }
        }
        // 초고속 터치 계산이 아닌 경우
        else
        {
            if (m_rapidTapEffect.activeSelf)
            {
                m_rapidTapEffect.SetActive(false);
            }
        }

        // 초당 수익 증가 간격에 따른 돈 추가
        m_earningTimeAfterLastEarning += Time.deltaTime;
        // Per-second income is paid in batches once the accumulated time reaches
        // EarningRefreshTime, not every frame.
        if (m_earningTimeAfterLastEarning >= DDGameManager.Instance.EarningRefreshTime)
        {
            // 초당 획득량 최종 계산
            DDPlayerData.AddMoney(GetFinalEarningPerSec() * DDGameManager.Instance.SecEarningApplyRate * (BigInteger)(int)(m_earningTimeAfterLastEarning * 1000.0f) / 1000);
            DDMainPanel.Instance.RefreshMoney();

            // 사업으로 인한 획득량 반영 계산          
            DDPlayerData.EarnCyberCafe(m_earningTimeAfterLastEarning);

            // 회사로 인한 획득량 반영 계산
            DDPlayerData.EarnCompany(m_earningTimeAfterLastEarning);

            // The accumulator resets to zero, not by subtracting the refresh time, so the time
            // past the threshold is still paid in this batch and not carried over.
            m_earningTimeAfterLastEarning = 0;
        }

        // 부스터 시간 체크
        m_boosterAdditionalBonusRatePerTap = 0;
        m_boosterAdditionalBonusRatePerSec = 0;
        // There are always five booster slots, matching the length of m_remainBoosterTimeList.
        for (int i = 0; i < (int)BoosterTypes.MaxCount; i++)
        {
            RemainBoosterTimeList[i] -= Time.deltaTime;

            // 부스터가 동작중인 경우
            if (RemainBoosterTimeList[i] > 0)
            {
                if (i == (int)BoosterTypes.TapEarningBooster || i == (int)BoosterTypes.CoinEarningBooster)
                {
                    // Effect values add up. For example, tap boosters of 2 and 3 give a tap
                    // multiplier of 1 + 5 = 6.
                    m_boosterAdditionalBonusRatePerTap += DDUpgradeDataManager.GetBoosterInfo((BoosterTypes)i).EffectValue;
                }
                else if (i == (int)BoosterTypes.SecEarningBooster || i == (int)BoosterTypes.MediaEarningBooster)
                {
                    m_boosterAdditionalBonusRatePerSec += DDUpgradeDataManager.GetBoosterInfo((BoosterTypes)i).EffectValue;
                }
            }
        }
    }

    /// <summary>
    /// 전체 객체 갱신 및 팝업 전시
    /// </summary>
    public override void RefreshAll()
    {
        base.RefreshAll();

        DDHero.Instance.ApplyCostume();

        RefreshPet();
        RefreshGear();
    }

    /// <summary>
    /// UI 갱신
    /// </summary>
    public override void RefreshAllUI()
    {
        DDMainPanel.Instance.RefreshAll();
        DDHeroPanel.Instance.RefreshAll();
        DDSupporterPanel.Instance.RefreshAll();
        DDGearPanel.Instance.RefreshAll();
        DDCostumePanel.Instance.RefreshAll();
        DDPetPanel.Instance.RefreshAll();
        DDMediaPanel.Instance.RefreshAll();
        DDCyberCafePanel.Instance.RefreshAll();
        DDLeaguePanel.Instance.RefreshAll();
        DDCompanyPanel.Instance.RefreshAll();
        DDGoodsPanel.Instance.RefreshAll();
    }

    /// <summary>
    /// 펫 갱신
    /// </summary>
    public void RefreshPet()
    {
        // Pet objects are matched to PetTypes by array index, so m_petList must follow the enum
        // order.
        for (int i = 0; i < m_petList.Length; i++)
        {
            if (DDPlayerData.IsPetBought((PetTypes)i))
            {
                m_petList[i].SetActive(true);
            }
            else
            {
                m_petList[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// 지원병 전개 효과
    /// </summary>
    /// <param name="supporterType">지원병 타입</param>
    public void ShowSupporterDeployEffect(SupporterTypes supporterType)
    {
        // The supporter type is used as an index into m_petList, so supporter and pet slots share
        // positions.
        DDEffectPool.Instance.GetEffect(EffectCodes.DeployedBlue)
            .Place(m_petList[(int)supporterType].transform.position)
            .Reset()
            .TakeOff();
    }

    /// <summary>
    /// 갱신
    /// </summary>
    public void RefreshGear()
    {
        DDGearManager.Instance.RefreshGear();
    }

    /// <summary>
    /// 터치시 처리 함수
    /// </summary>
    public void Tap(bool isManually)
    {
        // 초당 최대 터치 횟수 체크
        m_totalTappedCountInOneSec++;
        // A tap over the per-second cap is ignored completely: no money, no rage, no loot box and
        // no effects. The counter still goes up until the next reset.
        if (m_totalTappedCountInOneSec > DDGameManager.Instance.MaxTapCountInOneSec)
        {
            return;
        }

        // 터치당 수취 금액 산출
        BigInteger finalEarning = GetFinalEarningPerTap() * DDGameManager.Instance.TapEarningApplyRate;
        
        // 금액 추가
        DDPlayerData.AddMoney(finalEarning);

        // 힘 획득 터치 카운트 더하기
        m_gpGainTouchedCount++;

        // 루트박스 생성
        int killRate = DDGameManager.Instance.DefaultKillPercentage;
        // A loot box needs three things: a percent roll below DefaultKillPercentage, fewer boxes
        // on the field than MaxLootBoxCountOnField, and the minimum spawn interval used up.
        if (UnityEngine.Random.Range(0, 100) < killRate && DDItemPool.Instance.GetAliveItemCount(ItemCodes.LootBox) < DDGameManager.Instance.MaxLootBoxCountOnField)
        {
            // The check is strictly below zero, and the countdown is only restarted when a box
            // actually spawns.
            if (m_remainMinLootBoxSpawnIntervalTime < 0)
            {
                m_remainMinLootBoxSpawnIntervalTime = DDGameManager.Instance.MinLootBoxSpawnIntervalTime;

                DDPlayerData.AddKillCount(1);
                DDKillSign.Instance.Show();

                DDEffectPool.Instance.GetEffect(EffectCodes.ItemGetBlue)
                    .Place(m_lootBoxDeployPointTransform.position)
                    .Reset()
                    .TakeOff();

                DDItemPool.Instance.GetItem(ItemCodes.LootBox)
                    .Place(m_lootBoxDeployPointTransform.position).Reset()
                    .TakeOff();
            }
        }

        // 힘 획득 터치 시 처리 체크
        if (m_gpGainTouchedCount >= DDGameManager.Instance.BaseGpTouchedCount)
        {
            m_gpGainTouchedCount = 0;

            DDMainPanel.Instance.RefreshGrade();
        }

        // UGUI 위에 있는 경우가 아니라면
        if (!EventSystem.current.IsPointerOverGameObject(0))
        {
            // 주인공 타격 처리
            DDHero.Instance.Tap();

            // 터치 사운드 출력 (a manual tap plays it once, below)
            if (!isManually)
                DDSoundManager.Instance.PlayFx(m_tapFx);
        }
      
        // 매뉴얼 터치인 경우
        if (isManually)
        {
            // 힌트 갱신
            if (DDPlayerData.NextHintType == HintTypes.ClickTutorial)
            {
                DDPlayerData.IncreaseHint();
                DDMainPanel.Instance.HideHint();
            }

            // 기 게이지 충전 체크
            if (m_remainRageTime <= 0)
            {
                // 기 게이지 충전 터치 증가
                m_rageTouchedCount++;

                // 기 게이지가 충전된 경우
                if (m_rageTouchedCount >= DDGameManager.Instance.BaseRageMaxCount)
                {
                    UseRage();
                }
            }
            
            // 게임 전체 터치 카운트
            DDPlayerData.CheckAchievement(AchievementTypes.TotalTapCount);
            
            // 터치 사운드 출력
            DDSoundManager.Instance.PlayFx(m_tapFx);
        }

        // 터치 획득량 텍스트 표시
        DDTextSign textSign = DDTextSignPool.Instance
                            .GetTextSign(TextSignTypes.EarningText)
                                .Place(m_earningTextSignPointTransform.position)
                                    .Reset() as DDTextSign;
        // The earned-amount text is shown even when the amount is zero, for example while the
        // auto-mouse question panel is open.
        textSign.TakeOff("+" + DDUtil.GetKoreanAmountString(finalEarning));

        // 독백 체크
        DDMonologManager.Instance.CheckMonolog();

        DDMainPanel.Instance.RefreshMoney();
    }

    /// <summary>
    /// 최종 터치당 수취 금액 획득
    /// 터치당 수취 금액 x (1 + 터치당 추가 수취 배율)
    /// </summary>
    public BigInteger GetFinalEarningPerTap()
    {
        // 오토마우스 대기 상태인 경우
        if (DDAutoMouseQuestionPanel.Instance.isActiveAndEnabled)
        {
            // While the auto-mouse question panel is open, taps still count and still play
            // effects, but they earn nothing.
            return 0;
        }

        // 통상적인 경우
        return DDPlayerData.TotalEarningPerTapWithoutBooster * (1 + Instance.m_boosterAdditionalBonusRatePerTap);
    }

    /// <summary>
    /// 최종 초당 수취 금액 획득
    /// 초당 수취 금액 x (1 + 초당 추가 수취 배율)
    /// </summary>
    public BigInteger GetFinalEarningPerSec()
    {
        return DDPlayerData.TotalEarningPerSecWithoutBooster * (1 + Instance.m_boosterAdditionalBonusRatePerSec);
    }

    /// <summary>
    /// 가챠 시작
    /// </summary>
    public void StartGacha()
    {
        
    }

    /// <summary>
    /// 부스터 사용
    /// </summary>
    public void UseBooster(BoosterTypes boosterType)
    {
        // 해당 부스터 잔여 시간 초기화
        RemainBoosterTimeList[(int)boosterType] = DDUpgradeDataManager.GetBoosterInfo(boosterType).Time;

        // 업적 보상 체크
        switch (boosterType)
        {
            case BoosterTypes.RapidTap:
                DDPlayerData.CheckAchievement(AchievementTypes.TotalChickenCount);
                break;
            case BoosterTypes.TapEarningBooster:
                DDPlayerData.CheckAchievement(AchievementTypes.TotalPizzaCount);
                break;
            case BoosterTypes.SecEarningBooster:
                DDPlayerData.CheckAchievement(AchievementTypes.TotalZzazangCount);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 기 사용
    /// </summary>
    public void UseRage()
    {
        // Rage lasts RageTime seconds, and the countdown in Update ends it.
        m_remainRageTime = DDGameManager.Instance.RageTime;
        m_rageTouchedCount = 0;
    }

    /// <summary>
    /// 적이 죽은 경우
    /// </summary>
    public void OnEnemyDied()
    {
    }

    /// <summary>
    /// 부스터 시간 초기화
    /// </summary>
    public void ResetBooster()
    {
        for (int i = 0; i < (int)BoosterTypes.MaxCount; i++)
        {
            m_remainBoosterTimeList[i] = 0;
        }
    }

    /// <summary>
    /// 아이템 획득
    /// </summary>
    public void OnGetItem(ItemCodes itemCode, BigInteger value)
    {
        switch (itemCode)
        {
            case ItemCodes.Gem:
                // The explicit conversion of a BigInteger to short throws OverflowException if the
                // value is outside the short range, so gem drops must fit in it.
                DDPlayerData.AddGem((short)value);
                break;
            case ItemCodes.Money:
                DDPlayerData.AddMoney(value);
                break;
            default:
                break;
        }

        // All panels are refreshed after every pickup, including unknown item codes that granted
        // nothing.
        RefreshAllUI();
    }

    /// <summary>
    /// 젬 지급 광고 시청
    /// </summary>
    public void ShowRewardAd()
    {
        // Unity Ads is tried first and AdMob is the fallback. If neither is ready, nothing is
        // shown and no reward is possible.
        if (DDGameManager.Instance.DisableAdsForTest) { return; }

        if (!DDGameManager.Instance.SkipUnityAds && DDUnityAdsManager.Instance.IsReadyRewardVideoAd())
        {
            DDUnityAdsManager.Instance
                .ShowRewardVideoAd(OnRewardAdFinished,
                                    OnRewardAdSkippedOrFailed,
                                    OnRewardAdSkippedOrFailed);

            // 광고 보기 로그 전송
            DDGAManager.Instance.LogEvent(GACategoryCodes.Ad, GAActionCodes.Ad_Normal_Start, string.Empty, 1);
        }
        else if (!DDGameManager.Instance.SkipAdMobRewardVideoAd && DDAdMobManager.Instance.IsReadyRewardVideoAd())
        {
            DDAdMobManager.Instance
                .ShowRewardVideoAd(OnRewardAdFinished,
                                    OnRewardAdSkippedOrFailed,
                                    OnRewardAdSkippedOrFailed);

            // 광고 보기 로그 전송
            DDGAManager.Instance.LogEvent(GACategoryCodes.Ad, GAActionCodes.Ad_Normal_Start, string.Empty, 1);
        }
    }

    /// <summary>
    /// 보상형 광고 시청 완료
    /// </summary>
    public void OnRewardAdFinished()
    {
        int rewardCount = DDGameManager.Instance.AdRewardCount;
        DDPlayerData.AddGem(rewardCount);
        // Gems are saved to prefs right away so a reward is not lost if the app is closed before
        // the next save.
        DDPlayerData.SaveToPrefs();

        DDDialogManager.Instance.GetValueDialog().Open(
            CurrencyTypes.Gem,
            "x " + rewardCount.ToString() + " " + DDLocalizationManager.GetText("Common.CountUnit"),
            false,
            DDLocalizationManager.GetText("DialogPanel.AdRewarded"),
            DDLocalizationManager.GetText("Common.OK"),
            null);

        RefreshAllUI();

        DDPlayerData.CheckAchievement(AchievementTypes.TotalAdViewCount);

        // 광고 보기 성공 로그 전송
        DDGAManager.Instance.LogEvent(GACategoryCodes.Ad, GAActionCodes.Ad_Normal_Completed, string.Empty, 1);
    }

    /// <summary>
    /// 급전이 필요합니다 광고 시청
    /// </summary>
    public void ShowSpecialRewardAd(bool isSuperGem)
    {
        if (DDGameManager.Instance.DisableAdsForTest) { return; }

        if (!DDGameManager.Instance.SkipUnityAds && DDUnityAdsManager.Instance.IsReadyRewardVideoAd())
        {
            if (isSuperGem)
            {
                // Only the success callback differs between gem and super-gem. Skip and failure
                // both go to the same empty handler.
                DDUnityAdsManager.Instance
               .ShowRewardVideoAd(OnSpecialSuperGemRewardAdFinished,
                                   OnRewardAdSkippedOrFailed,
                                   OnRewardAdSkippedOrFailed);
            }
            else
            {
                DDUnityAdsManager.Instance
               .ShowRewardVideoAd(OnSpecialGemRewardAdFinished,
                                   OnRewardAdSkippedOrFailed,
                                   OnRewardAdSkippedOrFailed);
            }

            // 광고 보기 로그 전송
            DDGAManager.Instance.LogEvent(GACategoryCodes.Ad, GAActionCodes.Ad_Special_Start, string.Empty, 1);
        }
        else if (!DDGameManager.Instance.SkipAdMobRewardVideoAd && DDAdMobManager.Instance.IsReadyRewardVideoAd())
        {
            if (isSuperGem)
            {
                DDAdMobManager.Instance
                    .ShowRewardVideoAd(OnSpecialSuperGemRewardAdFinished,
                                        OnRewardAdSkippedOrFailed,
                                        OnRewardAdSkippedOrFailed);
            }
            else
            {
                DDAdMobManager.Instance
                .ShowRewardVideoAd(OnSpecialGemRewardAdFinished,
                                    OnRewardAdSkippedOrFailed,
                                    OnRewardAdSkippedOrFailed);
            }

            // 광고 보기 로그 전송
            DDGAManager.Instance.LogEvent(GACategoryCodes.Ad, GAActionCodes.Ad_Special_Start, string.Empty, 1);
        }
    }

    /// <summary>
    /// 특별 보상형 광고 시청 완료
    /// </summary>
    public void OnSpecialGemRewardAdFinished()
    {
        int rewardCount = DDGameManager.Instance.DeliveryGemRewardAfterAds;
        DDPlayerData.AddGem(rewardCount);
        DDPlayerData.SaveToPrefs();

        DDDialogManager.Instance.GetValueDialog().Open(
            CurrencyTypes.Gem,
            "x " + rewardCount.ToString() + " " + DDLocalizationManager.GetText("Common.CountUnit"),
            true,
            DDLocalizationManager.GetText("DialogPanel.SpecialAdRewarded"),
            DDLocalizationManager.GetText("Common.OK"),
            null);

        RefreshAllUI();

        DDPlayerData.CheckAchievement(AchievementTypes.TotalAdViewCount);

        // 광고 보기 성공 로그 전송
        DDGAManager.Instance.LogEvent(GACategoryCodes.Ad, GAActionCodes.Ad_Special_Completed, string.Empty, 1);
    }

    /// <summary>
    /// 특별 보상형 광고 시청 완료
    /// </summary>
    public void OnSpecialSuperGemRewardAdFinished()
    {
        int rewardCount = DDGameManager.Instance.DeliverySuperGemRewardAfterAds;
        DDPlayerData.AddSuperGem(rewardCount);
        DDPlayerData.SaveToPrefs();

        DDDialogManager.Instance.GetValueDialog().Open(
            CurrencyTypes.SuperGem,
            "x " + rewardCount.ToString() + " " + DDLocalizationManager.GetText("Common.CountUnit"),
            true,
            DDLocalizationManager.GetText("DialogPanel.SpecialAdRewarded"),
            DDLocalizationManager.GetText("Common.OK"),
            null);

        RefreshAllUI();

        DDPlayerData.CheckAchievement(AchievementTypes.TotalAdViewCount);

        // 광고 보기 성공 로그 전송
        DDGAManager.Instance.LogEvent(GACategoryCodes.Ad, GAActionCodes.Ad_Special_Completed, string.Empty, 1);
    }

    /// <summary>
    /// 보상형 광고 도중 건너뛰거나 실패
    /// </summary>
    public void OnRewardAdSkippedOrFailed()
    {
    }

    /// <summary>
    /// 종료 시 처리
    /// </summary>
    protected override void AskExit()
    {
        // The quit panel may not be present, and then the exit request is ignored.
        if (DDQuitPanel.Instance != null)
        {
            DDQuitPanel.Instance.Open();
        }
    }

    /// <summary>
    /// 어플리케이션 종료 시 처리
    /// </summary>
    void OnApplicationQuit()
    {
        // Quit stores the same PauseTime key as pausing, so the next launch credits the time spent
        // closed.
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetLong("PauseTime", DateTime.Now.Ticks);
    }

    /// <summary>
    /// 재개 체크
    /// </summary>
    void ResumeCheck()
    {
        // 재개 체크
        CodeStage.AntiCheat.ObscuredTypes.ObscuredLong pauseTime = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetLong("PauseTime", 0);

        // 초기화된게 아닌 경우
        if (pauseTime > 0)
        {
            // The stored time is cleared once read, so the same time away is paid only once.
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetLong("PauseTime", 0);

            // 멈추었던 시간 계산
            TimeSpan diff = DateTime.Now - new DateTime(pauseTime);
            // Elapsed seconds are capped at MaxOffTime. A negative gap, such as when the clock was
            // moved back, becomes 0.
            int gabTime = (int)Mathf.Min(DDGameManager.Instance.MaxOffTime, (int)diff.TotalSeconds);
            if (gabTime < 0)
            {
                gabTime = 0;
            }

            // 금액 증가
            BigInteger earning = DDPlayerData.TotalEarningPerSecWithoutBooster * (int)(DDGameManager.Instance.EarningInOffTimeRate * 1000) / 1000 * gabTime;
            DDPlayerData.AddMoney(earning);

            // 회사 체크
            BigInteger companyPrice = DDPlayerData.IncreaseCompanyPriceInOffTime((int)Mathf.Min(gabTime, DDGameManager.Instance.MaxCompanyOffTime));

            // 정보 저장
            DDPlayerData.SaveToPrefs();

            // 출력 최소 시간 체크
            if (gabTime > DDGameManager.Instance.MinEarningInOffDialogShowTime && earning > DDGameManager.Instance.MinEarningInOffDialogShowMoney)
            {
                // 다이얼로그 팝업
                DDDialogPanel popup = DDDialogManager.Instance.GetDialog();

                // 회사 수입이 존재하는 경우
                if (companyPrice > 0)
                {
                    popup.Open(string.Empty,
                                            string.Format(DDLocalizationManager.GetText("DialogPanel.EarningInOffWithCompany"),
                                            DDUtil.GetKoreanAmountString(earning), DDUtil.GetKoreanAmountString(companyPrice)), DDLocalizationManager.GetText("Common.OK"),  null, true);
                }
                else
                {
                    popup.Open(string.Empty,
                                            string.Format(DDLocalizationManager.GetText("DialogPanel.EarningInOff"),
                                            DDUtil.GetKoreanAmountString(earning)), DDLocalizationManager.GetText("Common.OK"), null, true);
                }
            }

            // 화면 갱신
            RefreshAllUI();
        }
    }

    /// <summary>
    /// 어플리케이션 퍼즈
    /// </summary>
    void OnApplicationPause(bool status)
    {
        if (status)
        {
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetLong("PauseTime", DateTime.Now.Ticks);
        }
        else
        {
            ResumeCheck();
        }
    }

    /// <summary>
    /// 로드
    /// </summary>
    public void LoadFromServer()
    {
        StartCoroutine(CoLoadFromServer());
    }

    /// <summary>
    /// 세이브
    /// </summary>
    public void SaveToServer()
    {
        StartCoroutine(CoSaveToServer());
    }

    /// <summary>
    /// 서버에 정보 저장
    /// </summary>
    IEnumerator CoSaveToServer()
    {
        // The loading lock stays up for the whole request and is released after the try block,
        // even if parsing throws.
        DDLoadingLockPanel.Instance.Activate();

        float timeOutCounter = 0;

        WWWForm form = new WWWForm();
        Hashtable hash = new Hashtable();
        hash.Add("user_account", DDSocialManager.Instance.UserId);
        hash.Add("main_data", DDPlayerData.GetJson());
        // The request is the account and data as JSON, AES-encrypted under the same key that
        // decrypts the response.
        form.AddField("param", DDAES256Cipher.AES_encrypt(DDMiniJSON.JsonEncode(hash).ToString(), "^AES256_KEY_PLACEHOLDER_32_CHARS_^".Replace("^", string.Empty)));
        WWW www = new WWW(DDGameManager.Instance.ServerApiSaveUrl, form);

        while (!www.isDone)
        {
            // 응답 대기
            timeOutCounter += Time.deltaTime;
            // Waiting stops after 15 s of frame time. The request is left running, and the
            // not-done branch below reports the connection problem.
            if (timeOutCounter > 15f)
            {
                break;
            }

            yield return null;
        }

        // Any exception from decrypting, parsing or a missing result_code shows the server error
        // dialog.
        try
        {
            if (!www.isDone)
            {
                DDDialogManager.Instance.GetDialog().Open(string.Empty, DDLocalizationManager.GetText("DialogPanel.CheckInternetConnection"), DDLocalizationManager.GetText("Common.OK"), null, true);
            }
            else if (!string.IsNullOrEmpty(www.error))
            {
                DDDialogManager.Instance.GetDialog().Open(string.Empty, DDLocalizationManager.GetText("DialogPanel.ServerError"), DDLocalizationManager.GetText("Common.OK"), null, true);
            }
            else
            {
                // 받은 전체 문자열 복호화
                string decryptText = DDAES256Cipher.AES_decrypt(www.text, "^AES256_KEY_PLACEHOLDER_32_CHARS_^".Replace("^", string.Empty));

                Hashtable resultHashtable = (Hashtable)DDMiniJSON.JsonDecode(decryptText);

                // 응답 코드
                int resultServerCode = int.Parse(resultHashtable["result_code"].ToString());

                // 저장 성공
                if (resultServerCode == (int)ServerCodeTypes.DBMS_NO_ERROR)
                {
                    // 클라우드 계정 기록
                    DDPlayerData.UserAccount = DDSocialManager.Instance.UserId;
                    // The account is only recorded locally after the server confirms the save.
                    DDPlayerData.SaveToPrefs();

                    // 저장 성공
                    DDDialogManager.Instance.GetDialog().Open(string.Empty, DDLocalizationManager.GetText("DialogPanel.CloudSaveSuccess"), DDLocalizationManager.GetText("Common.OK"), null, true);
                }
                // 저장 실패
                else
                {
                    ShowServerErrorCode((ServerCodeTypes)resultServerCode);
                }
            }
        }
        catch (System.Exception)
        {
            DDDialogManager.Instance.GetDialog().Open(string.Empty, DDLocalizationManager.GetText("DialogPanel.ServerError"), DDLocalizationManager.GetText("Common.OK"), null, true);
        }

        DDLoadingLockPanel.Instance.Deactivate();
    }

    /// <summary>
    /// 서버에서 정보 로드
    /// </summary>
    IEnumerator CoLoadFromServer()
    {
        DDLoadingLockPanel.Instance.Activate();

        float timeOutCounter = 0;

        string loadJson = string.Empty;
       
        WWWForm form = new WWWForm();
        Hashtable hash = new Hashtable();
        hash.Add("user_account", DDSocialManager.Instance.UserId);
        // A time_stamp of "0" is always sent with a load request.
        hash.Add("time_stamp", "0");
        form.AddField("param", DDAES256Cipher.AES_encrypt(DDMiniJSON.JsonEncode(hash).ToString(), "^AES256_KEY_PLACEHOLDER_32_CHARS_^".Replace("^", string.Empty)));
        WWW www = new WWW(DDGameManager.Instance.ServerApiLoadUrl, form);
        
        while (!www.isDone)
        {
            // 응답 대기
            timeOutCounter += Time.deltaTime;
            if (timeOutCounter > 15f)
            {
                break;
            }

            yield return null;
        }

        try
        {
            if (!www.isDone)
            {
                DDDialogManager.Instance.GetDialog().Open(string.Empty, DDLocalizationManager.GetText("DialogPanel.CheckInternetConnection"), DDLocalizationManager.GetText("Common.OK"), null, true);
            }
            else if (!string.IsNullOrEmpty(www.error))
            {
                DDDialogManager.Instance.GetDialog().Open(string.Empty, DDLocalizationManager.GetText("DialogPanel.ServerError"), DDLocalizationManager.GetText("Common.OK"), null, true);
            }
            else
            {
                // 받은 전체 문자열 복호화
                string decryptText = DDAES256Cipher.AES_decrypt(www.text, "^AES256_KEY_PLACEHOLDER_32_CHARS_^".Replace("^", string.Empty));

                Hashtable resultHashtable = (Hashtable)DDMiniJSON.JsonDecode(decryptText);

                // 응답 코드 체크
                int resultServerCode = int.Parse(resultHashtable["result_code"].ToString());
                if (resultServerCode == (int)ServerCodeTypes.DBMS_NO_ERROR)
                {
                    // 메인 데이터 json 추출
                    string responseMainDataJson = resultHashtable["main_data"].ToString();                 
                    
                    // 서버에서 데이터를 가져온 횟수 카운팅
                    int count = PlayerPrefs.GetInt("LastServerLoadCountInOneDay", 0);
                    // Defaulting to today's date makes the very first load count as 1 on the first
                    // day.
                    string date = PlayerPrefs.GetString("LastServerLoadDate", DateTime.Now.ToString("yyyyMMdd"));
                    if (date == DateTime.Now.ToString("yyyyMMdd"))
                    {
                        count++;
                    }
                    else
                    {
                        // The count starts again at 1 on a new calendar day, by local time.
                        count = 1;
                    }
                    PlayerPrefs.SetString("LastServerLoadDate", DateTime.Now.ToString("yyyyMMdd"));
                    PlayerPrefs.SetInt("LastServerLoadCountInOneDay", count);
                    // loadJson stays empty on every failure path, and that is what stops the block
                    // below from applying data.
                    loadJson = responseMainDataJson;
                }
                // 로드 에러
                else
                {
                    // 에러 코드 출력
                    ShowServerErrorCode((ServerCodeTypes)resultServerCode);
                }
            }
        }
        catch (System.Exception)
        {
            DDDialogManager.Instance.GetDialog().Open(string.Empty, DDLocalizationManager.GetText("DialogPanel.ServerError"), DDLocalizationManager.GetText("Common.OK"), null, true);
        }

        // The order matters: load, recompute prices and income from the new data, save, then clear
        // boosters so timers from before the load do not carry over, then redraw.
        if (!string.IsNullOrEmpty(loadJson))
        {
            // 데이터 로드
            DDPlayerData.LoadFromJson(loadJson);

            // 가격 및 수입 연산 갱신
            DDPlayerData.CalculateAll();

            // 갱신된 정보 전체 저장
            DDPlayerData.SaveToPrefs();

            // 부스터 리셋
            DDMainScene.Instance.ResetBooster();

            // 전체 객체 갱신 및 팝업 전시
            RefreshAll();

            // 성공 출력
            DDDialogManager.Instance.GetDialog().Open(string.Empty, DDLocalizationManager.GetText("DialogPanel.CloudLoadSuccess"), DDLocalizationManager.GetText("Common.OK"), null, true);
        }

        DDLoadingLockPanel.Instance.Deactivate();
    }

    /// <summary>
    /// 로컬 테스트 데이터 로드
    /// </summary>
    public void LoadDataFromJson()
    {
        TextAsset testGameDataJson = (TextAsset)Resources.Load("Data/test_json");
        // A missing Data/test_json resource makes the cast result null, and reading its text then
        // throws.
        DDPlayerData.LoadFromJson(testGameDataJson.text);
        ChangeScene("MainScene");
    }

    /// <summary>
    /// 서버 에러 코드 메세지 출력
    /// </summary>
    /// <param name="codeType">코드 타입</param>
    public void ShowServerErrorCode(ServerCodeTypes codeType)
    {
        switch (codeType)
        {
            case ServerCodeTypes.ERROR_DBCONN:
            case ServerCodeTypes.ERROR_DEFIND:
            case ServerCodeTypes.ERROR_DEMYSQL:
            case ServerCodeTypes.ERROR_DESQL:
                DDDialogManager.Instance.GetDialog().Open(string.Empty, DDLocalizationManager.GetText("DialogPanel.ServerError"), DDLocalizationManager.GetText("Common.OK"), null, true);
                break;
            case ServerCodeTypes.ACCOUNT_EMPTY:
                DDDialogManager.Instance.GetDialog().Open(string.Empty, DDLocalizationManager.GetText("DialogPanel.InvalidAccount"), DDLocalizationManager.GetText("Common.OK"), null, true);
                break;
            case ServerCodeTypes.ACCOUNT_NOTEXIST:
                DDDialogManager.Instance.GetDialog().Open(string.Empty, DDLocalizationManager.GetText("DialogPanel.NoServerData"), DDLocalizationManager.GetText("Common.OK"), null, true);
                break;
            case ServerCodeTypes.ERROR_DATA_EMPTY:
            case ServerCodeTypes.ERROR_MAIN_LOAD:
            case ServerCodeTypes.ERROR_MAIN_SAVE:
                DDDialogManager.Instance.GetDialog().Open(string.Empty, DDLocalizationManager.GetText("DialogPanel.InvalidServerData"), DDLocalizationManager.GetText("Common.OK"), null, true);
                break;
            case ServerCodeTypes.ERROR_COUPON_EMPTY:
            case ServerCodeTypes.ERROR_COUPON_LOAD:
            case ServerCodeTypes.ERROR_COUPON_SAVE:
            case ServerCodeTypes.ERROR_COUPON_NOTEXIST:
                DDDialogManager.Instance.GetDialog().Open(string.Empty, DDLocalizationManager.GetText("DialogPanel.InvalidCoupon"), DDLocalizationManager.GetText("Common.OK"), null, true);
                break;
            case ServerCodeTypes.ERROR_COUPON_USED:
                DDDialogManager.Instance.GetDialog().Open(string.Empty, DDLocalizationManager.GetText("DialogPanel.AleadyUsedCoupon"), DDLocalizationManager.GetText("Common.OK"), null, true);
                break;
            case ServerCodeTypes.ERROR_COUPON_EXPIRE:
                DDDialogManager.Instance.GetDialog().Open(string.Empty, DDLocalizationManager.GetText("DialogPanel.ExpiredCoupon"), DDLocalizationManager.GetText("Common.OK"), null, true);
                break;
            // Codes not listed here show no dialog, so the user gets no message for them.
            default:
                break;
        }
    }
}
