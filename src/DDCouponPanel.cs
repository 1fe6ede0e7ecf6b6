/*
 * Lets the player type a coupon code and redeem it for gems through a server. Codes are uppercased
 * as typed and first checked against a semicolon-joined list of used codes in ObscuredPrefs. A new
 * code starts a coroutine that locks the screen, posts the code as AES-encrypted JSON to the check
 * URL and decrypts the reply. A success reply gives a reward and a pack id; a pack already in the
 * player's used pack list is refused. One-time coupons must also be accepted by the save URL
 * before gems are granted.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

public class DDCouponPanel : DDPopUpPanel
{
	/// <summary>
	/// The instance.
	/// </summary>
	public static DDCouponPanel Instance;

	/// <summary>
	/// The security key.
	/// </summary>
	private const string SECURITY_KEY = "^SECURITY_KEY_PLACEHOLDER^";

	//=========================================================================
	// UI 컴포넌트
	//=========================================================================

	/// <summary>
	/// The title text.
	/// </summary>
	[SerializeField]
	private Text m_titleText;
	/// <summary>
	/// The coupon input field.
	/// </summary>
	[SerializeField]
	private InputField m_couponInputField;
	/// <summary>
	/// The ok button.
	/// </summary>
	[SerializeField]
	private Button m_okButton;

	/// <summary>
	/// The coupon reward fx.
	/// </summary>
	[SerializeField]
	private AudioClip m_couponRewardFx;

	//=========================================================================
	// MonoBehaviour's functions
	//=========================================================================

	protected void Awake()
	{
		// Runs the popup base's own Awake before this panel's setup.
		base.Awake();

		// Static handle to the most recently awakened panel.
		Instance = this;

		m_titleText.text = DDLocalizationManager.GetText("CouponPanel.Title");
		// A phone-pad style keyboard with alphanumeric content limits the code to letters and
		// digits.
		m_couponInputField.keyboardType = TouchScreenKeyboardType.NamePhonePad;
		m_couponInputField.contentType = InputField.ContentType.Alphanumeric;
	}

	//=========================================================================
	// Public functions
	//=========================================================================

	public override void Open()
	{
		base.Open();

		// Each opening starts with an empty field, which Update turns into a disabled OK button.
		m_couponInputField.text = string.Empty;
	}

	//=========================================================================
	// MonoBehaviour's functions
	//=========================================================================

	private void Update()
	{
		// Polled every frame, so OK can be pressed only while the field holds some text.
		if (string.IsNullOrEmpty(m_couponInputField.text))
		{
			m_okButton.interactable = false;
		}
		else
		{
			m_okButton.interactable = true;
		}
	}

	public void OnValueChanged()
	{
		// Keeps the field uppercase, so codes are compared with the used list and sent to the
		// server in uppercase.
		m_couponInputField.text = m_couponInputField.text.ToUpper();
	}

	//=========================================================================
	// Public functions
	//=========================================================================

	/// <summary>
	/// 서버 요청 버튼을 눌렀을 때.
	/// </summary>
	public void OnRequestButtonClicked()
	{
		bool aleadyUsedCoupon = false;
		// Used codes are kept as one string joined by semicolons; an empty or missing value means
		// no code has been used.
		string usedCouponList = ObscuredPrefs.GetString("UsedCouponList", string.Empty);

		if (!string.IsNullOrEmpty(usedCouponList))
		{
			string[] usedCouponListArr = usedCouponList.Split(new char[] {';'});

			for (int i = 0; i < usedCouponListArr.Length; ++i)
			{
				// Exact, case-sensitive match of the field text against each stored code; the loop
				// goes on after a match, which does not change the result.
				if (m_couponInputField.text.Equals(usedCouponListArr[i]))
				{
					aleadyUsedCoupon = true;
				}
			}
		}

		if (aleadyUsedCoupon)
		{
			DDDialogManager.Instance.GetDialog().Open(string.Empty, DDLocalizationManager.GetText("CouponPanel.AleadyUsedCoupon"), DDLocalizationManager.GetText("Common.OK"), null, true);
			m_couponInputField.text = string.Empty;
		}
		else
		{
			// Only a code not found locally is sent to the server.
			StartCoroutine(CoCheckCoupon());
		}
	}

	/// <summary>
	/// Checks the aleady used coupon pack.
	/// </summary>
	/// <returns><c>true</c>, if aleady used coupon pack was checked, <c>false</c> otherwise.</returns>
	/// <param name="packId">Pack identifier.</param>
	private bool CheckAleadyUsedCouponPack(int packId)
	{
		bool aleadyUsedCoupon = false;

		if (!string.IsNullOrEmpty((string)DDPlayerData.UsedCouponPackList))
		{
			string[] usedCouponListArr = ((string)DDPlayerData.UsedCouponPackList).Split(new char[] {';'});

			for (int i = 0; i < usedCouponListArr.Length; ++i)
			{
				// Empty segments are skipped because the stored list starts with a separator:
				// adding pack 5 to an empty list gives ";5", then pack 7 gives ";5;7", which
				// splits into an empty entry, 5 and 7.
				if (!string.IsNullOrEmpty(usedCouponListArr[i]) && packId == int.Parse(usedCouponListArr[i]))
				{
					aleadyUsedCoupon = true;
				}
			}
		}

		return aleadyUsedCoupon;
	}

	/// <summary>
	/// 서버에게 쿠폰 확인을 요청.
	/// </summary>
	private IEnumerator CoCheckCoupon()
	{
		// ########################################################################################################
		// 1. 로딩 패널을 띄워준다.
		// ########################################################################################################
		DDLoadingLockPanel.Instance.Activate();

		// ########################################################################################################
		// 2. 쿠폰 확인 요청.
		// ########################################################################################################
		string couponCode = m_couponInputField.text.Trim();
		WWWForm www_Form = new WWWForm();

		Hashtable paramTable = new Hashtable();
		// The request JSON carries the coupon code and a fixed stamp of "0"; it is encrypted with
		// the key stripped of its caret characters and sent as the single form field param.
		paramTable.Add("coupon_num", couponCode);
        paramTable.Add("stamp", "0");
        www_Form.AddField ("param", DDAES256Cipher.AES_encrypt (DDMiniJSON.JsonEncode(paramTable).ToString(), SECURITY_KEY.Replace("^", string.Empty)));

        // Posting a form makes this a POST to the check URL; the coroutine resumes once the reply
        // or an error arrives.
        WWW www = new WWW (DDGameManager.Instance.CouponCheckUrl, www_Form);

		yield return www;

		// ########################################################################################################
		// 3. 서버 요청 실패.
		// ########################################################################################################
		if (!string.IsNullOrEmpty (www.error)) 
		{
			DDDialogManager.Instance.GetDialog().Open(string.Empty, DDLocalizationManager.GetText("DialogPanel.CheckInternetConnection"), DDLocalizationManager.GetText("Common.OK"), null, true);
			m_couponInputField.text = string.Empty;
			DDLoadingLockPanel.Instance.Deactivate();
			// Waits one frame after hiding the loading panel before the panel closes.
			yield return null;
			Close();
			yield break;
		}

		// ########################################################################################################
		// 4. 쿠폰 확인 요청 성공.
		// ########################################################################################################
		// 패킷의 정보를 가져옮
		// The reply is decrypted with the same key. A result_code of 0 means success; any other
		// value is shown as a ServerCodeTypes error, and a reply that can't be read as a server error.
		Hashtable resultJsonData = null;
		int resultCode = (int)ServerCodeTypes.ERROR_DBCONN;
		try
		{
			string resultJson = DDAES256Cipher.AES_decrypt(www.text, SECURITY_KEY.Replace("^", string.Empty));
			resultJsonData = (Hashtable)DDMiniJSON.JsonDecode(resultJson);
			resultCode = int.Parse(resultJsonData["result_code"].ToString());
		}
		catch (System.Exception)
		{
		}

		// ########################################################################################################
		// 5. 성공 코드일 경우.
		// ########################################################################################################
		if(resultCode == 0) 
		{
			// These reads sit outside the try, so a success reply must carry reward_value,
			// coupon_pack and repeat_yn.
			int rewardValue =  int.Parse(resultJsonData["reward_value"].ToString());
			int couponPack = int.Parse(resultJsonData["coupon_pack"].ToString());

			// 중복 사용 가능한 쿠폰일 경우.
			if(resultJsonData["repeat_yn"].ToString() == "Y")
			{
				// Coupons marked repeat_yn Y still pay out only once per pack: the pack id is
				// checked against the player's used pack list before any gems are granted.
				if (CheckAleadyUsedCouponPack(couponPack))
				{
					DDDialogManager.Instance.GetDialog().Open(string.Empty, DDLocalizationManager.GetText("DialogPanel.AleadyUsedCoupon"), DDLocalizationManager.GetText("Common.OK"), null, true);
				}		
				else
				{
					DDPlayerData.AddGem(rewardValue);
					// Records the pack so later codes from it are refused by
					// CheckAleadyUsedCouponPack, then saves the player data.
					DDPlayerData.UsedCouponPackList = string.Concat((string)DDPlayerData.UsedCouponPackList, ";", couponPack);

					DDPlayerData.SaveToPrefs();
					DDDialogManager.Instance.GetValueDialog().Open(CurrencyTypes.Gem, "x " + rewardValue.ToString() + " " + DDLocalizationManager.GetText("Common.CountUnit"), false, 
						DDLocalizationManager.GetText("CouponPanel.CouponRewarded"), DDLocalizationManager.GetText("Common.OK"), null);
					DDSoundManager.Instance.PlayFx(m_couponRewardFx);
				}
			}
			// 일회용 쿠폰일 경우.
			else
			{
				if (CheckAleadyUsedCouponPack(couponPack))
				{
					DDDialogManager.Instance.GetDialog().Open(string.Empty, DDLocalizationManager.GetText("DialogPanel.AleadyUsedCouponPack"), DDLocalizationManager.GetText("Common.OK"), null, true);
				}
				else
				{
					// One-time coupons resend the same encrypted form to the save URL, and gems
					// are granted only when that reply decrypts to a result_code of 0.
					WWW savePackageUsedReq = new WWW (DDGameManager.Instance.CouponSaveUrl, www_Form);
					yield return savePackageUsedReq;

					if (!string.IsNullOrEmpty (savePackageUsedReq.error)) 
					{
						DDDialogManager.Instance.GetDialog().Open(string.Empty, DDLocalizationManager.GetText("DialogPanel.CheckInternetConnection"), DDLocalizationManager.GetText("Common.OK"), null, true);
					}
					else
					{
						// 패킷의 정보를 가져옮
						// A reply that can't be read is shown as a server error.
						int resultPackageCode = (int)ServerCodeTypes.ERROR_DBCONN;
						try
						{
							string resultPackageJson = DDAES256Cipher.AES_decrypt(savePackageUsedReq.text, SECURITY_KEY.Replace("^", string.Empty));
							Hashtable resultPackageJsonData = (Hashtable)DDMiniJSON.JsonDecode(resultPackageJson);
							resultPackageCode = int.Parse(resultPackageJsonData["result_code"].ToString());
						}
						catch (System.Exception)
						{
						}

						// 성공 코드
						if(resultPackageCode == 0) 
						{
							DDPlayerData.AddGem(rewardValue);
							DDPlayerData.UsedCouponPackList = string.Concat((string)DDPlayerData.UsedCouponPackList, ";", couponPack);

							DDPlayerData.SaveToPrefs();
							DDDialogManager.Instance.GetValueDialog().Open(CurrencyTypes.Gem, "x " + rewardValue.ToString() + " " + DDLocalizationManager.GetText("Common.CountUnit"), false, 
								DDLocalizationManager.GetText("CouponPanel.CouponRewarded"), DDLocalizationManager.GetText("Common.OK"), null);
							DDSoundManager.Instance.PlayFx(m_couponRewardFx);
						}
						else
						{
							DDMainScene.Instance.ShowServerErrorCode ((ServerCodeTypes)resultPackageCode);
						}
					}
				}
			}

			// Refreshes the main panel after every success-code outcome, including refusals of an
			// already-used pack.
			DDMainPanel.Instance.RefreshAll();
		} 
		// 실패 코드
		else 
		{
			DDMainScene.Instance.ShowServerErrorCode((ServerCodeTypes)resultCode);
		}

		// Clears the field for both success and failure codes.
		m_couponInputField.text = string.Empty;

		// ########################################################################################################
		// 6. 로딩 패널을 비활성화 한다.
		// ########################################################################################################
		DDLoadingLockPanel.Instance.Deactivate();
		// As in the network-error path, one frame passes before the panel closes.
		yield return null;
		Close();
	}
}
