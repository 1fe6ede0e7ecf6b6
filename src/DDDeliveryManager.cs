/*
 * Runs a repeating delivery cycle: an idle countdown, then a dialog offering a gem reward for a
 * fixed window, then idle again. CoIdle and CoDelivery keep the cycle going by each starting the
 * other as its last step. Each receive handler calls StopAllCoroutines before restarting idle,
 * which cancels the running delivery window. Update re-checks every frame whether a reward video
 * ad is ready and enables or disables both ad-backed buttons together.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System.Collections;

public class DDDeliveryManager : MonoBehaviour {
	//──────────────────────────────────────
	// 変数群
	//──────────────────────────────────────
	[SerializeField] GameObject m_deliveryDialog;
	[SerializeField] Button m_specialGemReceiveButton;
	[SerializeField] Button m_specialSuperGemReceiveButton;
	[SerializeField] Text m_deliveryTimeText;
	[SerializeField] Text m_deliveryTitleText;
	[SerializeField] Text m_deliveryReceiveTimeText;
	[SerializeField] Text m_normalReceiveText;
	[SerializeField] Text m_specialReceiveGemText;
	[SerializeField] Text m_specialReceiveSuperGemText;
	[SerializeField] GameObject m_deliveryFrame;
	/// <summary>
	/// Both coroutines wait one second per loop step, so these three values are counts of seconds.
	/// </summary>
	[SerializeField] int m_firstDeliveryTime = 10; //初回配達時間
	[SerializeField] int m_normalDeliveryTime = 30; //通常時配達時間
	[SerializeField] int m_waitReceiveTime = 30; //受取待機時間

	//──────────────────────────────────────
	// 関数群
	//──────────────────────────────────────
	void Start()
	{
		StartCoroutine( CoIdle( m_firstDeliveryTime ) );
		// Scales the frame toward local scale 1.1 and back forever, 3 seconds each way,
		// independent of the delivery coroutines.
		iTween.ScaleTo( m_deliveryFrame, iTween.Hash( "x", 1.1f, "y", 1.1f, "islocal", true, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong, "time", 3f ) );
	}

	void Update() {
		//準備完了したら受け取りボタンを押せるようにする
		if ( !DDGameManager.Instance.SkipUnityAds && DDUnityAdsManager.Instance.IsReadyRewardVideoAd() )
		{
			m_specialGemReceiveButton.interactable = true;
			m_specialSuperGemReceiveButton.interactable = true;
		}
		else if ( !DDGameManager.Instance.SkipAdMobRewardVideoAd && DDAdMobManager.Instance.IsReadyRewardVideoAd() )
		{
			m_specialGemReceiveButton.interactable = true;
			m_specialSuperGemReceiveButton.interactable = true;
		}
		else
		{
			m_specialGemReceiveButton.interactable = false;
			m_specialSuperGemReceiveButton.interactable = false;
		}
	}

	//* アイドル状態 */
	IEnumerator CoIdle( int deliveryTime )
	{
		ShowDeliveryDialog( false );

		// Shows the value before each wait, so "00:00" never appears. For 75 seconds: 75/60 = 1
		// and 75%60 = 15, giving "01:15"; 6000 seconds gives "100:00", since PadLeft only pads.
		for ( int i = deliveryTime; i > 0; i-- )
		{
			m_deliveryTimeText.text = ( i / 60 ).ToString().PadLeft( 2, '0' ) + ":" + ( i % 60 ).ToString().PadLeft( 2, '0' );

			yield return new WaitForSeconds( 1 );
		}

		m_deliveryTimeText.text = string.Empty;

		// Starting the next state from inside this coroutine is what keeps the cycle alive after
		// this coroutine ends.
		StartCoroutine( CoDelivery() );
	}

	//* 配達状態 */
	IEnumerator CoDelivery()
	{
		ShowDeliveryDialog( true );

		m_deliveryTitleText.text = DDLocalizationManager.GetText( "Delivery.Notice" ); //"お届け物ご案内"

		for ( int cnt = m_waitReceiveTime; cnt > 0; cnt-- )
		{
			// All texts are refreshed every second, so reward values changed elsewhere show up
			// within one tick.
			m_deliveryReceiveTimeText.text = string.Format( DDLocalizationManager.GetText( "Delivery.RemainTime" ), cnt );
			m_normalReceiveText.text = string.Format( DDLocalizationManager.GetText( "Delivery.NormalReceive" ), DDGameManager.Instance.DeliveryGemReward );
			m_specialReceiveGemText.text = string.Format( DDLocalizationManager.GetText( "Delivery.SpecialReceive" ), DDGameManager.Instance.DeliveryGemRewardAfterAds );
			m_specialReceiveSuperGemText.text = string.Format( DDLocalizationManager.GetText( "Delivery.SpecialReceive" ), DDGameManager.Instance.DeliverySuperGemRewardAfterAds );

			yield return new WaitForSeconds( 1 );
		}
		
		ShowDeliveryDialog( false );

		// Reached only when the window runs out untaken; the next wait uses the normal time, not
		// the first-time value.
		StartCoroutine( CoIdle( m_normalDeliveryTime ) );

		yield return null;
	}

	/// <summary>
	/// Only toggles visibility; the running countdown is not affected.
	/// </summary>
	public void ShowDeliveryDialog( bool show )
	{
		m_deliveryDialog.SetActive( show );
	}

	//* 通常配達の受け取りボタンをタップ */
	public void OnReceiveGemButtonClicked()
	{
		m_deliveryDialog.SetActive( false );

		// The gem is added before the result dialog opens, and both read the same
		// DeliveryGemReward value.
		DDPlayerData.AddGem( DDGameManager.Instance.DeliveryGemReward );

		DDDialogManager.Instance.GetValueDialog().Open( CurrencyTypes.Gem, "x " + DDGameManager.Instance.DeliveryGemReward.ToString() + " " + DDLocalizationManager.GetText("Common.CountUnit"), true,
			DDLocalizationManager.GetText( "DialogPanel.DeliveryRewarded" ), DDLocalizationManager.GetText( "Common.OK" ), null );
		DDMainScene.Instance.RefreshAllUI();
		
		// Without this, the still-running CoDelivery would later start a second CoIdle alongside
		// the one started next.
		StopAllCoroutines();
		StartCoroutine( CoIdle( m_normalDeliveryTime ) );
	}
	
	//* ジェム配達お宝バージョンで広告見てから受取 */
	public void OnRewardGemAfterAdsButtonClicked()
	{
		m_deliveryDialog.SetActive( false );

		//広告ダイアログ表示
		DDMainScene.Instance.ShowSpecialRewardAd( false );

		StopAllCoroutines();
		StartCoroutine( CoIdle( m_normalDeliveryTime ) );
	}

	//* スペジュ配達お宝バージョンで広告見てから受取 */
	public void OnRewardSuperGemAfterAdsButtonClicked()
	{
		m_deliveryDialog.SetActive( false );

		//広告ダイアログ表示
		DDMainScene.Instance.ShowSpecialRewardAd( true );

		StopAllCoroutines();
		StartCoroutine( CoIdle( m_normalDeliveryTime ) );
	}
}
