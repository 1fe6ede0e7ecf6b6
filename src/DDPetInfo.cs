/*
 * Carries two settable BigInteger amounts, so values can exceed 64-bit limits.
 */
using UnityEngine;

public class DDPetInfo
{
    public System.Numerics.BigInteger BasePrice { get; set; }
    public System.Numerics.BigInteger BaseEarningPerSec { get; set; }
}
