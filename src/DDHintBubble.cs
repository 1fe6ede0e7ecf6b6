/*
 * Keeps a static reference to the hint bubble that woke most recently.
 */
using UnityEngine;

public class DDHintBubble : MonoBehaviour {

	public static DDHintBubble Instance;

	void Awake()
	{
		// Each Awake overwrites Instance, so the last bubble to wake wins.
		Instance = this;
	}

	void Show()
	{

	}

}
