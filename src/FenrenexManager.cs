/*
 * Declares an empty BaseSDKManager subclass that inherits all of its virtual no-op methods.
 */
using UnityEngine;
 public class FenrenexManager : BaseSDKManager
{
}
