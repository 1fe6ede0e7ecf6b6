/*
 * Shows which gears have been upgraded across six rooms. ChangeGearSet activates one room object
 * and records its index. RefreshGear reads that index and the player's gear level, and switches
 * each slot between its default object and its new object. ShowGearDeployEffect places a pooled
 * effect at a gear's new-object position, and SetLeave tints the sprites in every room. Gear
 * indices run across the rooms in blocks of DDGameManager.GearCountPerSet, so room n owns indices
 * n*GearCountPerSet through (n+1)*GearCountPerSet-1.
 */
using UnityEngine;

public class DDGearManager : MonoBehaviour {
	public static DDGearManager Instance;

	/// <summary>
	/// Room roots indexed by set number; ChangeGearSet leaves only the one matching the current set
	/// active.
	/// </summary>
	[SerializeField]
	private GameObject[] m_roomList;
	/// <summary>
	/// Each room has a parallel pair of arrays, default and new, and each array needs at least
	/// GearCountPerSet entries because both are indexed up to that count; RefreshGear skips a null
	/// entry.
	/// </summary>
	[SerializeField]
	private GameObject[] m_room00DefaultGearList;
	[SerializeField]
	private GameObject[] m_room00NewGearList;
	[SerializeField]
	private GameObject[] m_room01DefaultGearList;
	[SerializeField]
	private GameObject[] m_room01NewGearList;
	[SerializeField]
	private GameObject[] m_room02DefaultGearList;
	[SerializeField]
	private GameObject[] m_room02NewGearList;
	[SerializeField]
	private GameObject[] m_room03DefaultGearList;
	[SerializeField]
	private GameObject[] m_room03NewGearList;
	[SerializeField]
	private GameObject[] m_room04DefaultGearList;
	[SerializeField]
	private GameObject[] m_room04NewGearList;
	[SerializeField]
	private GameObject[] m_room05DefaultGearList;
	[SerializeField]
	private GameObject[] m_room05NewGearList;

	[SerializeField]
	private Color oldGearColor;

	/// <summary>
	/// Set index from the last ChangeGearSet call; RefreshGear picks its room arrays from it, and
	/// any value other than 1 to 5 uses room 00.
	/// </summary>
	private int m_currentGearSet;

	private void Awake() {
		// Whichever instance's Awake runs last becomes the shared instance.
		Instance = this;
	}

	/// <summary>
	/// Stores setIdx and activates only the room with that index; an index outside the list
	/// deactivates every room. Gear visibility is not updated here, so call RefreshGear afterwards.
	/// </summary>
	public void ChangeGearSet(int setIdx) {
		m_currentGearSet = setIdx;
		for(int i = 0; i < m_roomList.Length; i++) {
			if(i == setIdx) {
				m_roomList[i].SetActive(true);
			} else {
				m_roomList[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// For each slot i, the new gear shows when i is at most the gear level minus the room's first
	/// index; otherwise the default gear shows. Example with GearCountPerSet 10, room 2 and level
	/// 23: 23 - 20 = 3, so slots 0 to 3 show new gear and slots 4 to 9 show default. A level below
	/// the room's first index gives a negative limit, so every slot shows default.
	/// </summary>
	public void RefreshGear() {
		for(int i = 0; i < DDGameManager.GearCountPerSet; i++) {
			if(m_currentGearSet == 5) {
				if(i <= (int)DDPlayerData.CurrentGearLevel - (DDGameManager.GearCountPerSet * 5)) {
					if(m_room05DefaultGearList[i] != null) {
						m_room05DefaultGearList[i].SetActive(false);
					}
					if(m_room05NewGearList[i] != null) {
						m_room05NewGearList[i].SetActive(true);
					}
				} else {
					if(m_room05DefaultGearList[i] != null) {
						m_room05DefaultGearList[i].SetActive(true);
					}
					if(m_room05NewGearList[i] != null) {
						m_room05NewGearList[i].SetActive(false);
					}
				}
			} else if(m_currentGearSet == 4) {
				if(i <= (int)DDPlayerData.CurrentGearLevel - (DDGameManager.GearCountPerSet * 4)) {
					if(m_room04DefaultGearList[i] != null) {
						m_room04DefaultGearList[i].SetActive(false);
					}
					if(m_room04NewGearList[i] != null) {
						m_room04NewGearList[i].SetActive(true);
					}
				} else {
					if(m_room04DefaultGearList[i] != null) {
						m_room04DefaultGearList[i].SetActive(true);
					}
					if(m_room04NewGearList[i] != null) {
						m_room04NewGearList[i].SetActive(false);
					}
				}
			} else if(m_currentGearSet == 3) {
				if(i <= (int)DDPlayerData.CurrentGearLevel - (DDGameManager.GearCountPerSet * 3)) {
					if(m_room03DefaultGearList[i] != null) {
						m_room03DefaultGearList[i].SetActive(false);
					}
					if(m_room03NewGearList[i] != null) {
						m_room03NewGearList[i].SetActive(true);
					}
				} else {
					if(m_room03DefaultGearList[i] != null) {
						m_room03DefaultGearList[i].SetActive(true);
					}
					if(m_room03NewGearList[i] != null) {
						m_room03NewGearList[i].SetActive(false);
					}
				}
			} else if(m_currentGearSet == 2) {
				if(i <= (int)DDPlayerData.CurrentGearLevel - (DDGameManager.GearCountPerSet * 2)) {
					if(m_room02DefaultGearList[i] != null) {
						m_room02DefaultGearList[i].SetActive(false);
					}
					if(m_room02NewGearList[i] != null) {
						m_room02NewGearList[i].SetActive(true);
					}
				} else {
					if(m_room02DefaultGearList[i] != null) {
						m_room02DefaultGearList[i].SetActive(true);
					}
					if(m_room02NewGearList[i] != null) {
						m_room02NewGearList[i].SetActive(false);
					}
				}
			} else if(m_currentGearSet == 1) {
				if(i <= (int)DDPlayerData.CurrentGearLevel - DDGameManager.GearCountPerSet) {
					if(m_room01DefaultGearList[i] != null) {
						m_room01DefaultGearList[i].SetActive(false);
					}
					if(m_room01NewGearList[i] != null) {
						m_room01NewGearList[i].SetActive(true);
					}
				} else {
					if(m_room01DefaultGearList[i] != null) {
						m_room01DefaultGearList[i].SetActive(true);
					}
					if(m_room01NewGearList[i] != null) {
						m_room01NewGearList[i].SetActive(false);
					}
				}
			} else {
				// Room 00 starts at index zero, so the level is compared with the slot directly.
				if(i <= (int)DDPlayerData.CurrentGearLevel) {
					if(m_room00DefaultGearList[i] != null) {
						m_room00DefaultGearList[i].SetActive(false);
					}
					if(m_room00NewGearList[i] != null) {
						m_room00NewGearList[i].SetActive(true);
					}
				} else {
					if(m_room00DefaultGearList[i] != null) {
						m_room00DefaultGearList[i].SetActive(true);
					}
					if(m_room00NewGearList[i] != null) {
						m_room00NewGearList[i].SetActive(false);
					}
				}
			}
		}
	}

	/// <summary>
	/// 기어 설치시 이펙트 표현
	/// </summary>
	public void ShowGearDeployEffect(GearTypes gearType) {
		// Finds the room by testing block starts from the highest down, then indexes that room's
		// new-gear array by the offset into the block. Example with GearCountPerSet 10: value 47
		// lands in room 04 at slot 7. Any value at or above 5*GearCountPerSet goes to room 05.
		if((int)gearType >= DDGameManager.GearCountPerSet * 5) {
			DDEffectPool.Instance.GetEffect(EffectCodes.DeployedBlue)
				.Place(m_room05NewGearList[(int)gearType - (DDGameManager.GearCountPerSet * 5)].transform.position).Reset().TakeOff();
		} else if((int)gearType >= DDGameManager.GearCountPerSet * 4) {
			DDEffectPool.Instance.GetEffect(EffectCodes.DeployedBlue)
				.Place(m_room04NewGearList[(int)gearType - (DDGameManager.GearCountPerSet * 4)].transform.position).Reset().TakeOff();
		} else if((int)gearType >= DDGameManager.GearCountPerSet * 3) {
			DDEffectPool.Instance.GetEffect(EffectCodes.DeployedBlue)
				.Place(m_room03NewGearList[(int)gearType - (DDGameManager.GearCountPerSet * 3)].transform.position).Reset().TakeOff();
		} else if((int)gearType >= DDGameManager.GearCountPerSet * 2) {
			DDEffectPool.Instance.GetEffect(EffectCodes.DeployedBlue)
				.Place(m_room02NewGearList[(int)gearType - (DDGameManager.GearCountPerSet * 2)].transform.position).Reset().TakeOff();
		} else if((int)gearType >= DDGameManager.GearCountPerSet) {
			DDEffectPool.Instance.GetEffect(EffectCodes.DeployedBlue)
				.Place(m_room01NewGearList[(int)gearType - (DDGameManager.GearCountPerSet)].transform.position).Reset().TakeOff();
		} else {
			DDEffectPool.Instance.GetEffect(EffectCodes.DeployedBlue)
				.Place(m_room00NewGearList[(int)gearType].transform.position).Reset().TakeOff();
		}
	}

	/// <summary>
	/// Sets every SpriteRenderer found under each room to gray when leave is true and to white
	/// otherwise; white leaves the sprite's own colours unchanged.
	/// </summary>
	public void SetLeave(bool leave) {
		for(int i = 0; i < m_roomList.Length; i++) {
			SpriteRenderer[] spriteList = m_roomList[i].GetComponentsInChildren<SpriteRenderer>();
			for(int k = 0; k < spriteList.Length; k++) {
				if(leave) {
					spriteList[k].color = Color.gray;
				} else {
					spriteList[k].color = Color.white;
				}
			}
		}
	}
}
