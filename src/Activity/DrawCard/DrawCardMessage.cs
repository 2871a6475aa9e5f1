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

        // The same flags under the names the draw-card window reads them.
        public static bool isSurePopUp { get { return isDrawCardBox; } set { isDrawCardBox = value; } }
        public static bool isResetSurePopUp { get { return isResetCardBox; } set { isResetCardBox = value; } }
    }
}
