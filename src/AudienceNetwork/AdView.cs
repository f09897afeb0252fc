/*
 * Declares the banner callback delegates: public ones with no arguments or an error string, and
 * internal variants that also carry an int uniqueId, plus the banner size and screen position
 * enums.
 */
using AOT;
using UnityEngine;

namespace AudienceNetwork
{
  public delegate void FBAdViewBridgeCallback();
  public delegate void FBAdViewBridgeErrorCallback(string error);

  internal delegate void FBAdViewBridgeExternalCallback(int uniqueId);
  internal delegate void FBAdViewBridgeErrorExternalCallback(int uniqueId, string error);

  public enum AdSize
  {
    BANNER_HEIGHT_50,
    BANNER_HEIGHT_90,
    RECTANGLE_HEIGHT_250
  }

  public enum AdPosition
  {
    CUSTOM,
    TOP,
    BOTTOM
  }
}
