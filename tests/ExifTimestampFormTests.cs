/*
 * ExifTimestamp
 *
 * @(#)ExifTimestampFormTests.cs
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace ExifTimestamp.Tests
{
    /// <summary>
    /// 実際のフォームを開き、結線されたイベントを起こして一覧とファイルを確かめます。
    /// </summary>
    public class ExifTimestampFormTests : IDisposable
    {
        /// <summary>
        /// Subitem indexes of the file list columns read by the assertions; index 0 is the item
        /// text.
        /// </summary>
        const int SUBITEM_STATUS   = 1;
        const int SUBITEM_DATETIME = 2;
        const int SUBITEM_MESSAGE  = 3;
        const int SUBITEM_RENAME   = 4;

        /// <summary>
        /// Exif time expected from the sample image; exec must set both write and creation time to
        /// it.
        /// </summary>
        static readonly DateTime taken = new DateTime(2015, 3, 21, 14, 5, 9);    // data/photo.jpg の撮影日
        /// <summary>
        /// Photo gives every copy this write time, so a file still showing it was either untouched
        /// or restored.
        /// </summary>
        static readonly DateTime before = new DateTime(2020, 1, 1);              // 実行前の更新日時

        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own random temp folder.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        /// <summary>
        /// The same path XmlSetting derives from the form's assembly; tests overwrite this file, so
        /// it is read here and written back in Dispose.
        /// </summary>
        readonly string settingFile = Path.ChangeExtension(typeof(ExifTimestampForm).Assembly.Location, ".xml");
        readonly string settingShipped;
        ExifTimestampForm form;

        public ExifTimestampFormTests()
        {
            Directory.CreateDirectory(dir);
            // Reading throws if no settings file exists beside the assembly, so the tests need one
            // shipped there.
            settingShipped = File.ReadAllText(settingFile);
        }

        public void Dispose()
        {
            // Close on an already disposed form would throw, so only a still-open form is closed.
            if (form != null && !form.IsDisposed) {
                form.Close();
            }
            // Restored after the form is closed, so anything written while closing is overwritten
            // too.
            File.WriteAllText(settingFile, settingShipped);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void DropPreviewsExifDateAndMarksFilesWithoutOne()
        {
            string photo = Photo("IMG.jpg");
            string sidecar = Write("IMG.jpg.xmp");
            string plain = Path.Combine(dir, "plain.jpg");
            // A JPEG drawn from a bare Bitmap has no Exif data, unlike the copied sample.
            using (Bitmap bmp = new Bitmap(8, 8)) {
                bmp.Save(plain, ImageFormat.Jpeg);
            }
            string text = Write("note.txt");

            Open();
            // The assertions expect rows in drop order: photo, plain, text, then sidecar.
            Drop(photo, plain, text, sidecar);

            Assert.Equal("2015/03/21 14:05:09", Cell(0, SUBITEM_DATETIME));
            Assert.Equal(new[] { "×", "Exif情報を取得できません" }, new[] { Cell(1, SUBITEM_STATUS), Cell(1, SUBITEM_MESSAGE) });
            Assert.Equal(new[] { "×", "画像情報を取得できません" }, new[] { Cell(2, SUBITEM_STATUS), Cell(2, SUBITEM_MESSAGE) });
            Assert.Equal(Color.Red, List.Items[2].ForeColor);
            Assert.Equal(new[] { "2015/03/21 14:05:09", "同名画像ファイルから取得" }, new[] { Cell(3, SUBITEM_DATETIME), Cell(3, SUBITEM_MESSAGE) });
            // The photo and the sidecar, whose time comes from the image it is named after, count
            // as valid; the plain JPEG and the text file do not.
            Assert.Equal("正常:2  不正:2", Field<Label>("labelStatus").Text);
            Assert.True(Field<Button>("buttonExec").Enabled);

            // A drop holding only the two invalid files is expected to leave exec disabled.
            Drop(plain, text);
            Assert.False(Field<Button>("buttonExec").Enabled);
        }

        [Fact]
        public void ExecSetsExifTimeAndUndoPutsTheOriginalBack()
        {
            string photo = Photo("IMG.jpg");
            string other = Photo("other.jpg");
            Open();
            Drop(photo);

            // 実行中にドロップされたファイルは無視され、一覧の処理は続きます。
            form.BeginInvoke((Action)(() => Drop(other)));
            // PerformClick runs the click handler synchronously; the queued drop can only run if
            // exec pumps messages, and the write time of other checks it was ignored.
            Click("buttonExec");
            Assert.Equal("○", Cell(0, SUBITEM_STATUS));
            Assert.Equal(before, File.GetLastWriteTime(other));
            Assert.Equal(taken, File.GetLastWriteTime(photo));
            Assert.Equal(taken, File.GetCreationTime(photo));
            Assert.Equal("成功:1  失敗:0", Field<Label>("labelStatus").Text);
            // After a successful exec the same button switches to undo, and the next click undoes.
            Assert.Equal("戻す", Field<Button>("buttonExec").Text);

            Click("buttonExec");
            Assert.Equal(before, File.GetLastWriteTime(photo));
            Assert.Equal("実行", Field<Button>("buttonExec").Text);

            // 実行の後に新しいファイルをドロップすると、名前変更の設定をまた変えられます。
            Click("buttonExec");
            // This drop comes after an exec has finished, unlike the one queued during exec.
            Drop(other);
            Assert.True(Field<CheckBox>("checkRename").Enabled);
        }

        [Fact]
        public void RenamePlansRedrawsRenamesAndUndoes()
        {
            string photo = Photo("DSC01.jpg");
            Open();
            Drop(photo);
            Field<TextBox>("textPrefix").Text = "trip";
            Field<CheckBox>("checkOldname").Checked = true;
            Field<CheckBox>("checkRename").Checked = true;
            // With prefix and old-name option already set, checking rename fills the planned name:
            // prefix, underscore, Exif time as date, hyphen, time, underscore, old name.
            Assert.Equal("trip_20150321-140509_DSC01.jpg", Cell(0, SUBITEM_RENAME));

            Field<TextBox>("textPrefix").Text = " tour ";
            // Redraw recomputes the planned names and trims the spaces around the prefix.
            Click("buttonRedraw");
            Assert.Equal("tour_20150321-140509_DSC01.jpg", Cell(0, SUBITEM_RENAME));

            Click("buttonExec");
            string renamed = Path.Combine(dir, "tour_20150321-140509_DSC01.jpg");
            Assert.True(File.Exists(renamed));
            Assert.False(File.Exists(photo));

            Click("buttonExec");
            Assert.True(File.Exists(photo));
            Assert.False(File.Exists(renamed));
        }

        [Fact]
        public void UndoRestoresTheFileWhoseRenameFailed()
        {
            // 撮影日が同じ 2 つのファイルは同じ名前になり、2 つ目の名前変更が失敗します。
            string x = Photo("X.jpg");
            string y = Photo("Y.jpg");
            Open();
            Drop(x, y);
            // With no prefix and no old name, both planned names are the Exif time plus extension,
            // so the second collides with the first.
            Field<CheckBox>("checkRename").Checked = true;

            Click("buttonExec");
            Assert.Equal("○", Cell(0, SUBITEM_STATUS));
            Assert.Equal(new[] { "×", "ファイル名を変更できません" }, new[] { Cell(1, SUBITEM_STATUS), Cell(1, SUBITEM_MESSAGE) });

            // Undo must reset times on both files, including Y whose rename failed, and leave no
            // file under the shared name.
            Click("buttonExec");
            Assert.Equal(before, File.GetLastWriteTime(x));
            Assert.Equal(before, File.GetLastWriteTime(y));
            Assert.False(File.Exists(Path.Combine(dir, "20150321-140509.jpg")));
        }

        [Fact]
        public void OptionsAreKeptAndInitialValuesFillTheGaps()
        {
            Open();
            Field<CheckBox>("checkRename").Checked = true;
            Field<TextBox>("textPrefix").Text = " trip ";
            Field<CheckBox>("checkOldname").Checked = true;
            // Closing stores the options; the prefix comes back trimmed.
            form.Close();

            Open();
            Assert.True(Field<CheckBox>("checkRename").Checked);
            Assert.Equal("trip", Field<TextBox>("textPrefix").Text);
            Assert.True(Field<CheckBox>("checkOldname").Checked);
            form.Close();

            // 保存値が無ければ設定ファイルの初期値を使います。
            File.WriteAllText(settingFile, "<ExifTimestamp><Setting><Rename initial=\"1\" /><Prefix initial=\"init\" /></Setting></ExifTimestamp>");
            // Rename and Prefix have only initial attributes and Oldname is absent, so Oldname
            // falls back to unchecked.
            Open();
            Assert.True(Field<CheckBox>("checkRename").Checked);
            Assert.Equal("init", Field<TextBox>("textPrefix").Text);
            Assert.False(Field<CheckBox>("checkOldname").Checked);
        }

        [Fact]
        public void WindowPlaceIsKept()
        {
            Rectangle place = new Rectangle(40, 50, 700, 400);
            Open();
            form.Bounds = place;
            form.Close();

            Open();
            // Bounds set after Show must come back on the next open.
            Assert.Equal(place, form.Bounds);
        }

        // data/photo.jpg を作業フォルダにコピーし、更新日時を実行前の日時にします。
        string Photo(string name)
        {
            string path = Path.Combine(dir, name);
            // The sample is copied from a data folder beside the test assembly.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "photo.jpg"), path);
            // Only the write time is set; the creation time is whatever the copy gave.
            File.SetLastWriteTime(path, before);
            return path;
        }

        string Write(string name)
        {
            string path = Path.Combine(dir, name);
            File.WriteAllText(path, "text");
            return path;
        }

        void Open()
        {
            form = new ExifTimestampForm();
            form.Show();
        }

        T Field<T>(string name)
        {
            // Reads a private instance field by name; if the field is renamed GetField returns
            // null and this throws NullReferenceException.
            return (T)typeof(ExifTimestampForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        ListView List {
            get { return Field<ListView>("listViewFile"); }
        }

        string Cell(int row, int column)
        {
            return List.Items[row].SubItems[column].Text;
        }

        void Click(string button)
        {
            Field<Button>(button).PerformClick();
        }

        // 一覧にファイルをドロップします。
        void Drop(params string[] files)
        {
            // A FileDrop DataObject carries the path array the way a drop from a file window does;
            // coordinates and key state are zero.
            DragEventArgs e = new DragEventArgs(new DataObject(DataFormats.FileDrop, files), 0, 0, 0, DragDropEffects.All, DragDropEffects.All);
            // OnDragDrop is protected, so reflection calls it on the ListView to run its DragDrop
            // handlers without a real drag or DragEnter.
            typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(List, new object[] { e });
        }
    }
}
