/*
 * Singleton over DDFadeSign; Awake runs the base Awake before registering Instance.
 */
using UnityEngine;

public class DDKillSign : DDFadeSign {
	public static DDKillSign Instance;

	protected void Awake() {
		base.Awake();

		Instance = this;
	}
}
