/*
 * Extension true when t equals tBase or derives from it; IsSubclassOf alone excludes equality.
 */
using System;

namespace DG.Tweening
{
  public static class DOTweenAnimationExtensions
  {
    public static bool IsSameOrSubclassOf(this Type t, Type tBase)
    {
      if (!t.IsSubclassOf(tBase))
        return t == tBase;
      return true;
    }
  }
}
