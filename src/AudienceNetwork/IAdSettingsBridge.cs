/*
 * Internal contract for ad settings, with one method to register a test device ID and one to set a
 * URL prefix.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace AudienceNetwork
{
  internal interface IAdSettingsBridge
  {
    void addTestDevice(string deviceID);
    void setUrlPrefix(string urlPrefix);
  }
}
