using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// Core: the rules that the start flow rests on.
    /// </summary>
    public class CoreTests
    {
        // The main city opens the window that a notice left pending (WindowManager.onLevelWasLoaded
        // pops ShowWindow notices): first in, first out per type, a checked notice is not queued
        // twice, and clearing one type (a running guide drops them) keeps the others.
        [Fact]
        public void PendingWindowNotices_PopInOrder_CheckedOnce_ClearedByType()
        {
            NotifyData notify = new NotifyData();
            notify.addNotify(NotifyData.NotifyType.ShowWindow, "UserAlterWindow");
            notify.addNotify(NotifyData.NotifyType.UnlockFB, 5);
            notify.addNotify(NotifyData.NotifyType.ShowWindow, "ChatWindow");
            notify.addNotify(NotifyData.NotifyType.UnlockFB, 6, true);
            notify.addNotify(NotifyData.NotifyType.None, "never");

            Assert.Equal(1, notify.getNotifyCount(NotifyData.NotifyType.UnlockFB));
            Assert.Equal("ChatWindow", notify.getNotify<string>(NotifyData.NotifyType.ShowWindow, 1));
            Assert.Equal("UserAlterWindow", notify.popNotify<string>(NotifyData.NotifyType.ShowWindow));
            Assert.Equal("ChatWindow", notify.popNotify<string>(NotifyData.NotifyType.ShowWindow));
            Assert.Null(notify.popNotify<string>(NotifyData.NotifyType.ShowWindow));

            notify.addNotify(NotifyData.NotifyType.ShowWindow, "MainWindow");
            notify.clearNotify(NotifyData.NotifyType.ShowWindow);
            Assert.False(notify.containNotify(NotifyData.NotifyType.ShowWindow));
            Assert.True(notify.containNotify(NotifyData.NotifyType.UnlockFB));
        }
    }
}
