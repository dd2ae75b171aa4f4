/*
 * Tests the simulator's start-up against an Mt4 test double. Each test builds an Mt4 and queues
 * handlers for the dialogs it expects. It then opens or connects and checks the main window, the
 * settings file and the commands the terminal receives. The handlers are queued before mt4.Open()
 * so they are ready when the windows appear, and UI.AllAnswered() confirms that each one was used.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Trading_Simulator.model;
using Xunit;

namespace Trading_Simulator.Tests
{
    /// <summary>
    /// Jobs A1-A3 and C11: start, licence, login, demo limits.
    /// </summary>
    public class StartJobs
    {
        [Fact]
        public void Job01_StartFromMt4AndConnect()
        {
            using (Mt4 mt4 = new Mt4())
            {
                Assert.Equal("Connected to account #12345", UI.Get<Label>(mt4.Window, "statusLbl").Text);
                Assert.All(mt4.Window.Controls.OfType<Button>(), b => Assert.True(b.Enabled));
                mt4.WaitFor("PING");
                mt4.Window.Close();
                mt4.WaitFor("QUIT 1");
            }
        }

        [Fact]
        public void Job02_LicenceAgreementAcceptedIsSaved()
        {
            using (Mt4 mt4 = new Mt4(licenseAccepted: false, connect: false))
            {
                // The settings file is deleted first, so the LC|1 line checked below can only come
                // from this run.
                File.Delete(Mt4.SettingsFile);
                UI.Expect<LicenseDialog>(d => UI.Click(d, "acceptBtn_Click"));
                UI.Expect<LoginWindow>(w => UI.Click(w, "demoBtn_Click"));
                mt4.Open();
                Assert.True(UI.AllAnswered());
                Assert.Contains("LC|1", File.ReadAllLines(Mt4.SettingsFile));
            }
        }

        [Fact]
        public void Job03_LoginWithoutVerifiedReplyStaysInDemo()
        {
            using (Mt4 mt4 = new Mt4(connect: false))
            {
                // The test asks for activation and then chooses demo, so it covers a code entered
                // without a verified reply.
                UI.Expect<LoginWindow>(w =>
                {
                    UI.Get<TextBox>(w, "emailBox").Text = "trader@example.com";
                    UI.Get<TextBox>(w, "codeBox").Text = "CODE42";
                    UI.Click(w, "activateBtn_Click");
                    UI.Click(w, "demoBtn_Click");
                });
                UI.Expect<VerifyLicenseDialog>(d =>
                {
                    // Messages are pumped until the label no longer begins with "Checking", so
                    // Verified is read only after the check has ended.
                    UI.Pump(() => !UI.Get<Label>(d, "txtLbl").Text.StartsWith("Checking"));
                    Assert.False(d.Verified);
                    UI.Click(d, "button_Click");
                });
                mt4.Open();
                Assert.True(UI.AllAnswered());
                Assert.True(Simulation.Instance.globalSettings.isDemo);
                Assert.Equal("Demo mode", UI.Get<Label>(mt4.Window, "updateLbl1").Text);
                // The e-mail that was typed is still stored in the settings file, even though the
                // licence was not verified.
                Assert.Contains("EM|trader@example.com", File.ReadAllLines(Mt4.SettingsFile));
            }
        }

        [Fact]
        public void Job11_LoadSimulationIsRefusedInDemo()
        {
            using (Mt4 mt4 = new Mt4())
            {
                // The message hook is set before the click so the refusal text is captured, and
                // Single() fails if more than one message appears.
                var message = UI.ExpectMessage();
                UI.Click(mt4.Window, "loadSimBtn_Click");
                Assert.Contains("Loading is not possible in demo version.", message.Single());
            }
        }

        [Fact]
        public void DeclinedLicenceOrExitClosesTheProgramOnceConnected()
        {
            using (Mt4 mt4 = new Mt4(licenseAccepted: false, connect: false))
            {
                UI.Expect<LicenseDialog>(d => UI.Click(d, "declineBtn_Click"));
                mt4.Open();
                mt4.WaitFor("QUIT 1");
                Assert.False(Simulation.Instance.globalSettings.licenseAccepted);
                // After a decline the licence is not recorded as accepted, and the window is
                // either disposed or hidden.
                Assert.True(mt4.Window.IsDisposed || !mt4.Window.Visible);
            }
            // In the second case the licence is already accepted, and leaving from the login
            // window must also send QUIT 1.
            using (Mt4 mt4 = new Mt4(connect: false))
            {
                UI.Expect<LoginWindow>(w => UI.Click(w, "exitBtn_Click"));
                mt4.Open();
                mt4.WaitFor("QUIT 1");
            }
        }
    }
}
