/*
 * Drives the open and save dialogs over a small tree. The constructor makes a fresh temporary
 * folder holding a folder named "\" with logs/day1.txt, readme.txt and data.bin, then makes the
 * temporary folder current so the dialogs' root "\" resolves to it. Dispose puts the previous
 * current folder back. Each test shows a dialog, reads its ListView columns (name first, type in
 * column 2) and presses its menu items: menuItem1 accepts and menuItem2 cancels.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CustomControls;
using Xunit;

namespace RinexTool.Tests
{
    /// <summary>
    /// The dialogs browse from the device root "\", which under Mono on Linux is a folder named
    /// "\" in the current folder: each test makes one in a folder of its own.
    /// </summary>
    public class FileDialogTests : IDisposable
    {
        readonly string previousFolder = Directory.GetCurrentDirectory();

        public FileDialogTests()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            // On Linux "\" is no separator, so this names a child folder called "\" rather than
            // the root.
            string device = Path.Combine(folder, "\\");
            Directory.CreateDirectory(Path.Combine(device, "logs"));
            File.WriteAllText(Path.Combine(device, "readme.txt"), "");
            File.WriteAllText(Path.Combine(device, "data.bin"), "");
            File.WriteAllText(Path.Combine(device, "logs", "day1.txt"), "");
            // Relative paths resolve from here, both the dialogs' own and the tests'
            // Path.Combine("\\", ...).
            Directory.SetCurrentDirectory(folder);
        }

        public void Dispose()
        {
            Directory.SetCurrentDirectory(previousFolder);
        }

        [Fact]
        public void OpenDialogBrowsesTheFilteredFolderTreeAndReturnsThePickedFile()
        {
            OpenFileDialogCEView dialog = new OpenFileDialogCEView();
            dialog.Filter = "Text files (*.txt)|*.txt|All files (*.*)|*.*";
            dialog.Show();
            ListView list = Ui.Field<ListView>(dialog, "listView1");

            Assert.Equal("Open File", dialog.Text);
            // The *.txt filter hides data.bin but not the folder; the lists are compared in order,
            // so the folder is expected first.
            Assert.Equal(new[] { "logs", "readme.txt" }, Ui.Column(list, 0));
            Assert.Equal(new[] { "Directory", "File" }, Ui.Column(list, 2));

            // Index 1 is "All files (*.*)", which lists data.bin too; that listing is sorted
            // before it is compared.
            Ui.Field<ComboBox>(dialog, "comboBox1").SelectedIndex = 1;
            Assert.Equal(new[] { "data.bin", "logs", "readme.txt" }, Ui.Column(list, 0).OrderBy(n => n));

            Ui.Activate(list, "logs");
            // Inside a subfolder ".." leads back up, and textBox2 shows the folder as a device
            // path.
            Assert.Equal(new[] { "..", "day1.txt" }, Ui.Column(list, 0));
            Assert.Equal(@"\logs", dialog.textBox2_Text);

            Ui.Activate(list, "..");
            Assert.Equal(new[] { "data.bin", "logs", "readme.txt" }, Ui.Column(list, 0).OrderBy(n => n));

            Ui.Activate(list, "logs");
            Ui.Activate(list, "day1.txt");
            Assert.Equal("day1.txt", dialog.textBox1_Text);
            Ui.Field<MenuItem>(dialog, "menuItem1").PerformClick();

            Assert.Equal(DialogResult.OK, dialog.DialogResult);
            // The picked name is joined to the folder shown in textBox2.
            Assert.Equal(@"\logs\day1.txt", dialog.FileName);
        }

        [Fact]
        public void TheFilterKeepsTheExtensionInAnyCaseAndNotANameThatOnlyEndsLikeIt()
        {
            // Path.Combine("\\", ...) writes into the device folder, because the current folder is
            // the test's own.
            File.WriteAllText(Path.Combine("\\", "NOTES.TXT"), "");
            File.WriteAllText(Path.Combine("\\", "notatxt"), "");
            OpenFileDialogCEView dialog = new OpenFileDialogCEView();
            dialog.Filter = "Text files (*.txt)|*.txt";
            dialog.Show();

            // Ordinal order puts upper case first: "NOTES.TXT", "logs", "readme.txt". "notatxt"
            // ends in txt but has no ".txt" extension, so it is left out.
            Assert.Equal(new[] { "NOTES.TXT", "logs", "readme.txt" }, Ui.Column(Ui.Field<ListView>(dialog, "listView1"), 0).OrderBy(n => n, StringComparer.Ordinal));
        }

        [Fact]
        public void AFolderThatCantBeReadShowsWithoutEntries()
        {
            Directory.CreateDirectory(Path.Combine("\\", "locked", "inner"));
            // Mode 0 takes every permission away, and the listing below runs as a user those bits
            // apply to.
            Ui.chmod(Path.Combine("\\", "locked"), 0);
            OpenFileDialogCEView dialog = new OpenFileDialogCEView();
            ListView list = Ui.Field<ListView>(dialog, "listView1");

            Ui.AsNobody(delegate
            {
                dialog.Show();
                Assert.Contains("locked", Ui.Column(list, 0));
                Ui.Activate(list, "locked");
            });

            // The dialog still enters the folder and shows its path, but it lists only "..".
            Assert.Equal(new[] { ".." }, Ui.Column(list, 0));
            Assert.Equal(@"\locked", dialog.textBox2_Text);
        }

        [Fact]
        public void OpenDialogWithCheckFileExistsAcceptsAFileThatExists()
        {
            OpenFileDialogCEView dialog = new OpenFileDialogCEView();
            dialog.CheckFileExists = true;
            dialog.Show();
            Ui.Activate(Ui.Field<ListView>(dialog, "listView1"), "readme.txt");
            // The device path the dialog builds, as Linux sees it from the current folder.
            File.WriteAllText(@"\\readme.txt", "");

            Ui.Field<MenuItem>(dialog, "menuItem1").PerformClick();

            Assert.Equal(DialogResult.OK, dialog.DialogResult);
            // At the root the folder "\" and the name are joined with another '\', which gives two
            // leading backslashes, unlike \logs\day1.txt.
            Assert.Equal(@"\\readme.txt", dialog.FileName);
        }

        [Fact]
        public void CancelClearsTheFileName()
        {
            OpenFileDialogCEView dialog = new OpenFileDialogCEView();
            // A preset FileName shows in the name box when the dialog opens.
            dialog.FileName = "readme.txt";
            dialog.Show();
            Assert.Equal("readme.txt", dialog.textBox1_Text);

            Ui.Field<MenuItem>(dialog, "menuItem2").PerformClick();

            Assert.Equal(DialogResult.Cancel, dialog.DialogResult);
            Assert.Equal("", dialog.FileName);
        }

        [Fact]
        public void SaveDialogReturnsTheTypedNameInTheChosenFolder()
        {
            SaveFileDialogCEView dialog = new SaveFileDialogCEView();
            // day2.txt doesn't exist yet, so the prompt has nothing to ask about here.
            dialog.OverwritePrompt = true;
            dialog.Show();
            Assert.Equal("Save File", dialog.Text);
            Ui.Activate(Ui.Field<ListView>(dialog, "listView1"), "logs");
            // The typed name, not a pick from the list, is what the dialog returns.
            dialog.textBox1_Text = "day2.txt";

            Ui.Field<MenuItem>(dialog, "menuItem1").PerformClick();

            Assert.Equal(DialogResult.OK, dialog.DialogResult);
            Assert.Equal(@"\logs\day2.txt", dialog.FileName);
        }

        [Fact]
        public void SaveDialogWithoutOverwritePromptReplacesAnExistingFileWithoutAsking()
        {
            SaveFileDialogCEView dialog = new SaveFileDialogCEView();
            dialog.Show();
            Ui.Activate(Ui.Field<ListView>(dialog, "listView1"), "readme.txt");
            // Makes the chosen name exist, so the test shows that without OverwritePrompt OK goes
            // through with no question.
            File.WriteAllText(@"\\readme.txt", "");

            Ui.Field<MenuItem>(dialog, "menuItem1").PerformClick();

            Assert.Equal(DialogResult.OK, dialog.DialogResult);
            Assert.Equal(@"\\readme.txt", dialog.FileName);
        }
    }
}
