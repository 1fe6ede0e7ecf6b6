/*
 * Holds only a singleton reference and the public constant TimeQueueCount of 30.
 */
using UnityEngine;
using System.Numerics;

public class DDOffTimeEarningManager : MonoBehaviour {
	public const int TimeQueueCount = 30;
	public static DDOffTimeEarningManager Instance;
}
