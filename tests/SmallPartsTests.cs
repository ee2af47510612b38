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
            __clsServer_LicenseEventEventHandler handler = b => { calls++; licensed = b; };

            provider.add_LicenseEvent(handler);
            server.RequestLicense();
            Assert.Equal(1, calls);
            Assert.False(licensed);

            provider.remove_LicenseEvent(handler);
            server.RequestLicense();
            Assert.Equal(1, calls);
        }

        [Fact]
        public void MessageExpandJob_ReachesCallbackWithItsData()
        {
            CCategoryData cat = new CCategoryData();
            CMessageData msg = new CMessageData();
            CJobMessageExpand seen = null;
            CJobMessageExpand job = new CJobMessageExpand((j, sync) => { seen = j as CJobMessageExpand; return true; }, cat, msg, true);

            Assert.True(new clsJobManager().RunJob(job, clsInvokeManager.enumSyncWaitMethod.WaitWithOpMessage));
            Assert.Same(job, seen);
            Assert.Same(cat, seen.Category);
            Assert.Same(msg, seen.Message);
            Assert.True(seen.Expand);
            Assert.Equal(clsAsyncJob.enumStepResult.Success, job.Status);
        }

        [Fact]
        public void MessageUpdateJob_ReachesCallbackWithItsData()
        {
            CCategoryData cat = new CCategoryData();
            CMessageData msg = new CMessageData();
            CJobMessageUpdate seen = null;
            CJobMessageUpdate job = new CJobMessageUpdate((j, sync) => { seen = j as CJobMessageUpdate; return true; }, cat, msg, true);

            Assert.True(new clsJobManager().RunJob(job, clsInvokeManager.enumSyncWaitMethod.WaitWithOpMessage));
            Assert.Same(job, seen);
            Assert.Same(cat, seen.Category);
            Assert.Same(msg, seen.Message);
            Assert.True(seen.Activated);
            Assert.Equal(clsAsyncJob.enumStepResult.Success, job.Status);
        }
    }
}
