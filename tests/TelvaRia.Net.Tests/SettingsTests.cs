/*
 * Builds the settings dialogs from a given settings object and a callback that captures what Done
 * hands back, then presses Done and compares. Find searches child controls recursively, takes the
 * first match and throws if there is none. PressDone shows the dialog first because
 * Button.PerformClick raises Click only on a button that can be selected, which needs it to be
 * visible.
 */
using System.Windows.Forms;
using Xunit;

namespace TelvaRia.Net.Tests
{
    public class SettingsTests
    {
        static Control Find(Form dialog, string name)
        {
            return dialog.Controls.Find(name, true)[0];
        }

        static void PressDone(Form dialog)
        {
            dialog.Show();
            ((Button)Find(dialog, "buttonDone")).PerformClick();
        }

        [Fact]
        public void TelvaRiaSettingsDoneReturnsTheSettingsItWasGiven()
        {
            TelvaRiaSettings given = new TelvaRiaSettings();
            given.IdeaInterfaceType = IDEA_INTERFACE_TYPE.API;
            given.bOverrideIdeaSettings = true;
            given.sVideoFormatFile = Board.Chp("800x600.chp");
            given.bAutoDetect = true;
            given.bAutoSwitch = true;
            given.SelectedInput = 2;
            given.CaptureFormat = IDEA_TYPE.IDEA_TYPE_RGB_32;
            given.sRecordingFilename = "TelvaRia.Net.avi";
            given.bSaveSnapshot = true;
            given.sSnapshotFilename = "TelvaRia.Net.jpg";
            TelvaRiaSettings returned = new TelvaRiaSettings();

            // The callback replaces returned, so a Done that never calls it leaves the empty
            // settings, and the comparison fails.
            PressDone(new FormSettings(null, given, s => returned = s));

            Assert.Equal(given, returned);
        }

        [Fact]
        public void TelvaRiaSettingsInputAndFormatChoicesAreFlaggedAndReturned()
        {
            TelvaRiaSettings given = new TelvaRiaSettings();
            given.IdeaInterfaceType = IDEA_INTERFACE_TYPE.API;
            given.CaptureFormat = IDEA_TYPE.IDEA_TYPE_RGB_24;
            TelvaRiaSettings returned = new TelvaRiaSettings();
            FormSettings dialog = new FormSettings(null, given, s => returned = s);
            dialog.Show();

            ((ComboBox)Find(dialog, "comboBoxCaptureFormat")).SelectedIndex = 2;
            // Index 2 of the format list comes back as RGB 32, and changing it alone must already
            // show the not-applied label.
            Assert.True(Find(dialog, "ChangesNotAppliedLabel").Visible);
            ((ComboBox)Find(dialog, "comboBoxInput")).SelectedIndex = 3;
            PressDone(dialog);

            Assert.Equal(IDEA_TYPE.IDEA_TYPE_RGB_32, returned.CaptureFormat);
            Assert.Equal(3, returned.SelectedInput);
        }

        [Fact]
        public void TelvaRiaSettingsKeepMonoOnABoardThatDoesMono()
        {
            // The main form opens the API board first; with that board open, Done must hand back
            // MONO_8 unchanged.
            Form1 form = DisplayTests.ShowMainForm();
            TelvaRiaSettings given = new TelvaRiaSettings();
            given.IdeaInterfaceType = IDEA_INTERFACE_TYPE.API;
            given.CaptureFormat = IDEA_TYPE.IDEA_TYPE_MONO_8;
            TelvaRiaSettings returned = new TelvaRiaSettings();

            PressDone(new FormSettings(null, given, s => returned = s));

            Assert.Equal(IDEA_TYPE.IDEA_TYPE_MONO_8, returned.CaptureFormat);
            form.Close();
        }

        [Fact]
        public void IdeaSettingsDoneReturnsTheSettingsItWasGiven()
        {
            // Triggers off: capture and snapshots are immediate.
            IdeaApiSettings given = new IdeaApiSettings();
            given.sVideoFormatFile = Board.Chp("640x480.chp");
            given.bAutoDetect = true;
            given.bAutoSwitch = true;
            given.CaptureMode = CAPTURE_MODE.IMMEDIATE;
            given.SnapshotMode = SNAPSHOT_MODE.IMMEDIATE;
            given.CaptureFormat = IDEA_TYPE.IDEA_TYPE_RGB_24;
            IdeaApiSettings returned = new IdeaApiSettings();

            // The first argument is the formats folder, since Chp with an empty name combines to
            // the folder itself.
            PressDone(new IdeaInterface_API_Settings(Board.Chp(""), given, s => returned = s));

            // Every value set above must come back through the dialog's controls as it was given.
            Assert.Equal(given, returned);
        }
    }
}
