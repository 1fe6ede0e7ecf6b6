/*
 * Singleton whose StartSpawn schedules a single call of Spawn after intervalTime seconds.
 */
using UnityEngine;

public class DDItemSpawnManager : MonoBehaviour {
	public static DDItemSpawnManager Instance;

	[SerializeField]
	private float m_spawnHeight;
	[SerializeField]
	private ItemCodes m_itemCode;

	private void Awake() {
		Instance = this;
	}

	public void StartSpawn(int maxCount, float intervalTime) {
		// Invoke finds the method by name, so renaming Spawn breaks this call without a compile
		// error.
		Invoke("Spawn", intervalTime);
	}

	private void Spawn() { }
}
