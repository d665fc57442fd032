using System;

namespace GameSupport
{
    public static class Utils
    {
        // The first item that matches, or default (null) when none does.
        public static T ArrayFind<T>(T[] array, Predicate<T> match)
        {
            return Array.Find(array, match);
        }
    }
}
