/*
 * Obsolete static wrappers that read audio group settings from AudioController.
 */
using System;

namespace OBTAVEL.Audio
{
  public static class Common
  {
    [Obsolete("Use AudioController.GetGroup().IsMusicLike() instead", false)]
    public static bool IsMusicLikeGroup(StreamGroup group)
    {
      return AudioController.GetGroup(group).IsMusicLike();
    }

    [Obsolete("Better use AudioController.GetGroup(group).isMuted() instead", false)]
    public static bool IsGroupSettingsMuted(StreamGroup group)
    {
      // The group's own mute flag is not read: music-like groups report the MUSIC group's mute
      // state and all others the FX group's.
      return IsMusicLikeGroup(group) ? AudioController.GetGroup(StreamGroup.MUSIC).IsMuted() : AudioController.GetGroup(StreamGroup.FX).IsMuted();
    }

    [Obsolete("Use AudioController.GetGroup().Volume instead", false)]
    public static float GetGroupVolume(StreamGroup group)
    {
      return AudioController.GetGroup(group).Volume;
    }

    [Obsolete("Use AudioController.GetGroup().Solo instead", false)]
    public static bool IsSoloGroup(StreamGroup group)
    {
      return AudioController.GetGroup(group).Solo;
    }
  }
}
