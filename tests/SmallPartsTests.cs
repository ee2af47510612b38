/*
 * Checks two small pieces on their own: the license server's event provider and the job manager.
 * The provider's handler receives the refusal from a license request until the handler is removed.
 * The job manager runs message expand and update jobs through their callback in turn and leaves
 * both marked Success.
 */
using System.Collections.Generic;
using CWLicenseServer;
using VALVABEX;
using Xunit;
using ZenbeFen.JobManager;

namespace Tests
{
    public class SmallPartsTests
    {
        [Fact]
        public void LicenseEventProvider_HandlerReceivesRefusalUntilRemoved()
        {
            clsServer server = new clsServer();
            __clsServer_EventProvider provider = new __clsServer_EventProvider(server);
            int calls = 0;
            bool licensed = true;
            // The handler counts calls and keeps the last flag. licensed starts true, so a false
            // value proves the call passed the flag in.
            __clsServer_LicenseEventEventHandler handler = b => { calls++; licensed = b; };

            provider.add_LicenseEvent(handler);
            server.RequestLicense();
            Assert.Equal(1, calls);
            Assert.False(licensed);

            provider.remove_LicenseEvent(handler);
            server.RequestLicense();
            // After removal, the second request leaves the count at 1.
            Assert.Equal(1, calls);
        }

        [Fact]
        public void MessageListJobs_RunThroughTheJobManager()
        {
            List<clsAsyncJob> seen = new List<clsAsyncJob>();
            // The callback records each job it is handed and reports true.
            delAsyncJobExecute callback = (j, sync) => { seen.Add(j); return true; };
            clsAsyncJob expand = new CJobMessageExpand(callback, new CCategoryData(), new CMessageData(), true);
            clsAsyncJob update = new CJobMessageUpdate(callback, new CCategoryData(), new CMessageData(), true);

            clsJobManager manager = new clsJobManager();
            Assert.True(manager.RunJob(expand, clsInvokeManager.enumSyncWaitMethod.WaitWithOpMessage));
            Assert.True(manager.RunJob(update, clsInvokeManager.enumSyncWaitMethod.WaitWithOpMessage));
            // The jobs reach the callback in the order they were run.
            Assert.Equal(new[] { expand, update }, seen);
            Assert.Equal(clsAsyncJob.enumStepResult.Success, expand.Status);
            Assert.Equal(clsAsyncJob.enumStepResult.Success, update.Status);
        }
    }
}
