/*
 * Interstitial callback delegates: public forms with no arguments or an error string, and internal
 * forms that also take an int uniqueId.
 */
using AOT;
using UnityEngine;

namespace AudienceNetwork
{
  public delegate void FBInterstitialAdBridgeCallback();
  public delegate void FBInterstitialAdBridgeErrorCallback(string error);

  internal delegate void FBInterstitialAdBridgeExternalCallback(int uniqueId);
  internal delegate void FBInterstitialAdBridgeErrorExternalCallback(int uniqueId, string error);
}
