/*
 * Exercises the licensing checks through their public entry points. Two small subclasses expose
 * the protected statusMessage, and one also counts ReleaseLicense2 calls before passing them to
 * the base, so the tests can see when a failed check gives up the licence. The tests use shared
 * static state: the saved software type and the LicenseChecker check interval.
 */
using System.Threading;
using Licensing;
using Licensing2;
using WelviVio.LIB;
using WelviVio.Public.Encrypt;
using Xunit;

namespace WelviVio.Tests
{
    public class LicenseTests
    {
        /// <summary>
        /// Adds nothing to TrialLicenseChecker except read access to its status message.
        /// </summary>
        private class TrialChecker : TrialLicenseChecker
        {
            public string Status
            {
                get { return statusMessage; }
            }
        }

        private class CountingChecker : LicenseChecker
        {
            public int Releases;

            public CountingChecker(int sec, int limit) : base(sec, limit)
            {
            }

            public string Status
            {
                get { return statusMessage; }
            }

            /// <summary>
            /// Counts first, then runs the base release, so the base behaviour is unchanged.
            /// </summary>
            public override void ReleaseLicense2()
            {
                Releases++;
                base.ReleaseLicense2();
            }
        }

        [Fact]
        public void TrialTypeIsRefusedThroughProgramAndTheModuleGate()
        {
            // Saves software type 1, which every check below is expected to refuse.
            Product.SaveSoftWareType(1);
            Assert.False(Program.CheckLicenseNow());
            Assert.False(Program.LicenseValide);
            Assert.False(EMIAutorizeCheck.IsEmiAuthorizeOk(default(EMIModuleType)));

            // The refused check goes on to the registration step, which leaves its message.
            TrialChecker checker = new TrialChecker();
            Assert.False(checker.InitializeLicense());
            Assert.StartsWith(StringTable.ResourceStrings.GetString(8368), checker.Status);
        }

        [Fact]
        public void FailedChecksReleaseTheLicenceAtTheLimitAndAfterIt()
        {
            // With a limit of 2, the first failure leaves the licence held. The second failure
            // reaches the limit and releases once, and the third failure releases again.
            CountingChecker checker = new CountingChecker(1200, 2);
            Assert.False(checker.VerifyLicense());
            Assert.Equal(0, checker.Releases);
            Assert.Null(checker.Status);

            Assert.False(checker.VerifyLicense());
            Assert.Equal(1, checker.Releases);
            Assert.Equal("检查超过时间，自动关机。", checker.Status);

            checker.VerifyLicense();
            Assert.Equal(2, checker.Releases);
        }

        [Fact]
        public void MonitoringChecksUntilItIsStopped()
        {
            CountingChecker checker = new CountingChecker(0, 1);
            checker.StartMonitoring();
            // Polls every 20 ms, for at most 2 seconds in total, until the background check has
            // released once.
            for (int wait = 0; wait < 100 && checker.Releases == 0; wait++)
            {
                Thread.Sleep(20);
            }
            checker.StopMonitoring();
            // Waits for any check already running, then takes a count and waits again. An
            // unchanged count shows that monitoring really stopped.
            Thread.Sleep(100);
            int releases = checker.Releases;
            Thread.Sleep(100);
            // Resets the shared static interval before the asserts, so a failing assert cannot
            // skip the reset.
            LicenseChecker.SetCheckInterval(1200);
            Assert.True(releases > 0);
            Assert.Equal(releases, checker.Releases);
        }
    }
}
