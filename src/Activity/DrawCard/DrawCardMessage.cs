using UnityEngine;

namespace Activity.DrawCard
{
    /// <summary>
    /// Flags last only while the process runs, since they are plain statics with no saving.
    /// </summary>
    public static class DrawCardMessage
    {
        public static bool isDrawCardBox;

        public static bool isResetCardBox;
    }
}
