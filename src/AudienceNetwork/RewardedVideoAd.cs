/*
 * Rewarded video callback delegates: public forms with no arguments or an error string, and
 * internal forms that also take an int uniqueId.
 */
using AOT;
using UnityEngine;

namespace AudienceNetwork
{
  public delegate void FBRewardedVideoAdBridgeCallback();
  public delegate void FBRewardedVideoAdBridgeErrorCallback(string error);

  internal delegate void FBRewardedVideoAdBridgeExternalCallback(int uniqueId);
  internal delegate void FBRewardedVideoAdBridgeErrorExternalCallback(int uniqueId, string error);
}
