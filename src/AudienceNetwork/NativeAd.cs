/*
 * Native ad callback delegates, in public and uniqueId-carrying internal forms, plus a public
 * delegate that reports a validation result as a bool.
 */
using AOT;
using UnityEngine;

namespace AudienceNetwork
{
  public delegate void FBNativeAdBridgeCallback();
  public delegate void FBNativeAdBridgeErrorCallback(string error);

  internal delegate void FBNativeAdBridgeExternalCallback(int uniqueId);
  internal delegate void FBNativeAdBridgeErrorExternalCallback(int uniqueId, string error);
  public delegate void FBNativeAdHandlerValidationCallback(bool success);
}
