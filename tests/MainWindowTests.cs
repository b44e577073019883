/*
 * Drives the main window without a human: each test runs on an STA thread, calls the window's
 * handlers as its buttons and menus do, and a timer answers the modal dialogs they open.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using DrariMex.GalmeLio.KMLCreator;
using Xunit;
using MainWindow = GalmeLioConverter.MainWindow;
using WinNode = System.Windows.Forms.TreeNode;

namespace Tests
{
    /// <summary>
    /// Tests of the main window, reaching its private fields and handlers through reflection.
    /// </summary>
    public class MainWindowTests
    {
        /// <summary>
        /// Binding flags for private instance members, used on MainWindow and on the dialog forms.
        /// </summary>
        const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;
        /// <summary>
        /// Prompt shown before an edited project would be dropped; tests compare it verbatim, line
        /// break included.
        /// </summary>
        const string Unsaved = "There are unsaved settings.\nDo you like to save it?";

        /// <summary>
        /// Answers every modal dialog: a message box with Answer, a file dialog with File; any
        /// other form is closed. The texts of message boxes and other forms are kept in Seen.
        /// </summary>
        sealed class Dialogs : IDisposable
        {
            /// <summary>
            /// Result given to every message box; the default No answers save prompts by
            /// discarding.
            /// </summary>
            public DialogResult Answer = DialogResult.No;
            /// <summary>
            /// Path typed into the next file dialog; tests set it before clicking Load, Add or
            /// Save.
            /// </summary>
            public string File;
            public List<string> Seen = new List<string>();
            /// <summary>
            /// A Windows Forms timer ticks on the thread that made it, through whatever message
            /// loop runs, so it still fires while a modal dialog blocks the handler.
            /// </summary>
            System.Windows.Forms.Timer m_timer = new System.Windows.Forms.Timer();

            public Dialogs()
            {
                m_timer.Interval = 100;
                m_timer.Tick += delegate
                {
                    // Copied first, since closing a form or setting its DialogResult changes
                    // Application.OpenForms during the loop.
                    foreach (Form f in new ArrayList(Application.OpenForms))
                    {
                        // A form with a private msgbox_text field counts as a message box; one
                        // whose owner field holds a FileDialog counts as a file dialog.
                        FieldInfo text = f.GetType().GetField("msgbox_text", Private);
                        FieldInfo owner = f.GetType().GetField("owner", Private);
                        // The window under test and the splash screen are left open.
                        if (f is MainWindow || f is GalmeLioConverter.SplashScreen) continue;
                        if (text != null)
                        {
                            Seen.Add((string)text.GetValue(f));
                            // Setting DialogResult on a modal form ends ShowDialog with that
                            // value.
                            f.DialogResult = Answer;
                        }
                        else if (owner != null && owner.GetValue(f) is FileDialog)
                        {
                            ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", Private).GetValue(owner.GetValue(f))).Text = File;
                            ((Button)typeof(FileDialog).GetField("openSaveButton", Private).GetValue(owner.GetValue(f))).PerformClick();
                        }
                        else
                        {
                            // Any other form has its whole text recorded, so tests can check text
                            // of the About box, then is closed.
                            Seen.Add(AllText(f));
                            f.Close();
                        }
                    }
                };
                m_timer.Start();
            }

            /// <summary>
            /// Depth first, each control's Text on a new line after its parent's.
            /// </summary>
            static string AllText(Control c)
            {
                string text = c.Text;
                foreach (Control child in c.Controls) text += "\n" + AllText(child);
                return text;
            }

            public void Dispose() { m_timer.Dispose(); }
        }

        /// <summary>Runs body with a new window on an STA thread; the working directory is restored.</summary>
        static void Sta(Action<MainWindow, Dialogs> body)
        {
            // An exception on the worker thread is captured and rethrown on the test thread with
            // its original stack, so xUnit reports it.
            ExceptionDispatchInfo error = null;
            // Loading a project changes the working directory; it is put back after each run.
            string cwd = Environment.CurrentDirectory;
            Thread thread = new Thread(() =>
            {
                try
                {
                    // The dialog timer starts before the window and is disposed after it, so
                    // dialogs opened while closing are answered too.
                    using (Dialogs d = new Dialogs())
                    using (MainWindow w = new MainWindow())
                    {
                        // with a handle the tree raises its select and check events at once
                        Tree(w).Handle.ToString();
                        body(w, d);
                    }
                }
                catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); }
            });
            // Windows Forms dialogs need a single-threaded apartment.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // Blocks until body and both disposals have finished.
            thread.Join();
            Environment.CurrentDirectory = cwd;
            if (error != null) error.Throw();
        }

        /// <summary>
        /// Reads a private field by name; a wrong name throws before the cast.
        /// </summary>
        static T Field<T>(MainWindow w, string name) { return (T)typeof(MainWindow).GetField(name, Private).GetValue(w); }
        static TreeView Tree(MainWindow w) { return Field<TreeView>(w, "treeViewProject"); }
        /// <summary>
        /// Categories are the root's children in this order: block buildings, CAD models, trees,
        /// POIs, lines, polygons, watermarks, aerial images, network links.
        /// </summary>
        static WinNode Category(MainWindow w, int i) { return Tree(w).Nodes[0].Nodes[i]; }

        static void Click(MainWindow w, string handler)
        {
            // Handlers get a null sender and empty args; the reflection wrapper is removed so the
            // handler's own exception reaches the test.
            try { typeof(MainWindow).GetMethod(handler, Private).Invoke(w, new object[] { null, EventArgs.Empty }); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        /// <summary>Sets the grid row labelled label and raises the grid's change event, as typing does.</summary>
        static void Edit(MainWindow w, string label, string value)
        {
            PropertyGrid grid = Field<PropertyGrid>(w, "propertyGridSettings");
            // Climbs from the selected row to the top, so Find searches the whole grid.
            GridItem item = grid.SelectedGridItem;
            while (item.Parent != null) item = item.Parent;
            // A label with no row gives null, and the next line throws.
            item = Find(item, label);
            object old = item.Value;
            item.PropertyDescriptor.SetValue(grid.SelectedObject, value);
            // Setting a value through its descriptor does not raise the grid's change event, so
            // the window's handler is called by hand.
            typeof(MainWindow).GetMethod("propertyGridSettings_PropertyValueChanged", Private)
                .Invoke(w, new object[] { grid, new PropertyValueChangedEventArgs(item, old) });
        }

        /// <summary>
        /// Depth-first search returning the first row with this label, or null.
        /// </summary>
        static GridItem Find(GridItem item, string label)
        {
            if (item.Label == label) return item;
            foreach (GridItem child in item.GridItems)
            {
                GridItem found = Find(child, label);
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>Writes a project file named name with one POI set reading csv (two points, WGS84).</summary>
        static string PoiProject(string dir, string name)
        {
            // Two points in quotes, so the commas inside the WKT do not split columns.
            File.WriteAllText(Path.Combine(dir, "pois.csv"), "WKT,NAME\n\"POINT (8.5 47.3)\",A\n\"POINT (7.4 46.9)\",B\n");
            Project p = new Project { Name = name, FileName = "out.kml", OutputDir = "out" };
            p.POIs.Add(new PointsOfInterest { DataUrl = "pois.csv", EpsgCode = 4326 });
            string file = Path.Combine(dir, name + ".galmelio");
            p.Write(file);
            return file;
        }

        static int Placemarks(string dir, string outputDir)
        {
            XmlNamespaceManager ns;
            // The output folder is OutputDir plus a suffix, found by pattern; tests that generate
            // twice use a different OutputDir each time.
            string output = Directory.GetDirectories(dir, outputDir + "_*")[0];
            return JobUtil.Kml(Path.Combine(output, "out.kml"), out ns).SelectNodes("//k:Placemark", ns).Count;
        }

        [Fact]
        public void StartAddsEachArgumentIntoOneProject()
        {
            string dir = TestUtil.NewDir();
            string a = PoiProject(dir, "A");
            Project b = new Project { Name = "B" };
            b.Lines.Add(new Lines { DataUrl = "b.shp" });
            b.Trees.Add(new Trees { DataUrl = "t.csv", Enabled = false });
            b.Write(Path.Combine(dir, "b.galmelio"));
            Sta((w, d) =>
            {
                // as Main does with its arguments
                foreach (string arg in new[] { a, Path.Combine(dir, "missing.galmelio"), Path.Combine(dir, "b.galmelio") })
                    w.AddProject(arg);
                w.InitializeProject(w.Project);
                // The first project's name is kept, while sets from both are added.
                Assert.Equal("A", Tree(w).Nodes[0].Text);
                Assert.Equal("pois.csv", Category(w, 3).Nodes[0].Text);
                Assert.Equal("b.shp", Category(w, 4).Nodes[0].Text);
                // The disabled tree set gives an unchecked node, and its category, holding only
                // that node, is unchecked too.
                Assert.False(Category(w, 2).Nodes[0].Checked);
                Assert.False(Category(w, 2).Checked);
                Assert.Same(w.Project, Field<PropertyGrid>(w, "propertyGridSettings").SelectedObject);
            });
            // A fresh window with no arguments shows an unnamed project with all nine categories.
            Sta((w, d) =>
            {
                w.InitializeProject(w.Project);
                Assert.Equal("<unnamed>", Tree(w).Nodes[0].Text);
                Assert.Equal(9, Tree(w).Nodes[0].Nodes.Count);
            });
        }

        [Fact]
        public void NewAsksToSaveEditedProject()
        {
            Sta((w, d) =>
            {
                w.InitializeProject(null);
                // The edit marks the project as unsaved.
                Edit(w, "FileName", "edited.kml");
                d.Answer = DialogResult.Cancel;
                Click(w, "buttonNew_Click");
                // Cancel keeps the project and its edit.
                Assert.Equal("edited.kml", w.Project.FileName);
                d.Answer = DialogResult.No;
                Click(w, "buttonNew_Click");
                // No discards the edit and starts a new project.
                Assert.NotEqual("edited.kml", w.Project.FileName);
                Click(w, "buttonNew_Click");
                // The third New shows no prompt: the new project is unedited.
                Assert.Equal(new[] { Unsaved, Unsaved }, d.Seen);
            });
        }

        [Fact]
        public void LoadShowsProjectFile()
        {
            string dir = TestUtil.NewDir();
            Sta((w, d) =>
            {
                w.InitializeProject(null);
                // Set before the click, so the timer types it into the open dialog.
                d.File = PoiProject(dir, "A");
                Click(w, "buttonLoad_Click");
                Assert.Equal("A", Tree(w).Nodes[0].Text);
                Assert.Equal("pois.csv", Category(w, 3).Nodes[0].Text);
                // Loading moves the working directory to the project file's folder.
                Assert.Equal(new DirectoryInfo(dir).FullName, Environment.CurrentDirectory);
            });
        }

        [Fact]
        public void AddMergesProjectFile()
        {
            string dir = TestUtil.NewDir();
            Sta((w, d) =>
            {
                Project p = new Project { Name = "Mine" };
                p.Lines.Add(new Lines { DataUrl = "l.shp" });
                w.InitializeProject(p);
                d.File = PoiProject(dir, "A");
                Click(w, "buttonAdd_Click");
                // Adding merges sets into the current project but keeps its name.
                Assert.Equal("Mine", Tree(w).Nodes[0].Text);
                Assert.Equal("pois.csv", Category(w, 3).Nodes[0].Text);
                Assert.Equal("l.shp", Category(w, 4).Nodes[0].Text);
            });
        }

        [Fact]
        public void SaveWritesProjectThatLoadsBackEqual()
        {
            string file = Path.Combine(TestUtil.NewDir(), "s.galmelio");
            Sta((w, d) =>
            {
                w.InitializeProject(null);
                // The first item of a category's menu adds a set to it.
                Category(w, 1).ContextMenuStrip.Items[0].PerformClick();
                Edit(w, "DataUrl", "house.gml");
                d.File = file;
                Click(w, "buttonSave_Click");
                Click(w, "buttonNew_Click");
                // No prompt after Save, so saving clears the unsaved state.
                Assert.Empty(d.Seen);
            });
            Project read = Project.Read(file);
            Assert.Equal("house.gml", read.CadModels[0].DataUrl);
            read.Write(file + "2");
            // Writing the read project again must give the same text.
            Assert.Equal(File.ReadAllText(file), File.ReadAllText(file + "2"));
        }

        [Fact]
        public void EachKindIsAddedSelectedAndEdited()
        {
            // Kinds in category order, so index i pairs each category with the type it adds.
            Type[] kinds = { typeof(BlockBuildings), typeof(CadModels), typeof(Trees), typeof(PointsOfInterest), typeof(Lines),
                typeof(Polygons), typeof(Watermarks), typeof(AerialImages), typeof(NetworkLinks) };
            Sta((w, d) =>
            {
                w.InitializeProject(null);
                PropertyGrid grid = Field<PropertyGrid>(w, "propertyGridSettings");
                for (int i = 0; i < kinds.Length; i++)
                {
                    Category(w, i).ContextMenuStrip.Items[0].PerformClick();
                    // The new set's node is appended last and selected, with its DataUrl row
                    // focused in the grid.
                    Assert.Same(Category(w, i).LastNode, Tree(w).SelectedNode);
                    Assert.IsType(kinds[i], grid.SelectedObject);
                    Assert.Equal("DataUrl", grid.SelectedGridItem.Label);
                    Edit(w, "DataUrl", "data" + i);
                    // The node's text follows the set's DataUrl.
                    Assert.Equal("data" + i, Tree(w).SelectedNode.Text);
                }
                // The grid now shows the last kind added, a network link set.
                TypeConverter formatable = TypeDescriptor.GetProperties(grid.SelectedObject)["FormatSelected"].Converter;
                // The list is closed at first, open to free text once "[SELECTED]" is chosen, and
                // closed again after "false".
                Assert.True(formatable.GetStandardValuesExclusive());
                Edit(w, "FormatSelected", "[SELECTED]");
                Assert.False(formatable.GetStandardValuesExclusive());
                Edit(w, "FormatSelected", "false");
                Assert.True(formatable.GetStandardValuesExclusive());
            });
        }

        [Fact]
        public void DeleteSelectsNeighbour()
        {
            Sta((w, d) =>
            {
                Project p = new Project();
                foreach (string url in new[] { "a", "b", "c", "d" }) p.POIs.Add(new PointsOfInterest { DataUrl = url });
                w.InitializeProject(p);
                // Deleting c selects b, the set before it.
                Category(w, 3).Nodes[2].ContextMenuStrip.Items[0].PerformClick();
                Assert.Equal("b", Tree(w).SelectedNode.Text);
                // the first set: the one that followed it
                Category(w, 3).Nodes[0].ContextMenuStrip.Items[0].PerformClick();
                // Deleting the first set selects the one that followed.
                Assert.Equal("b", Tree(w).SelectedNode.Text);
                Assert.Equal(new[] { "b", "d" }, p.POIs.ConvertAll(f => f.DataUrl));
                WinNode selected = Tree(w).SelectedNode;
                // a set the project does not hold: nothing happens
                w.DeleteFeatures(new PointsOfInterest());
                Assert.Same(selected, Tree(w).SelectedNode);
                Category(w, 3).Nodes[1].ContextMenuStrip.Items[0].PerformClick();
                Category(w, 3).Nodes[0].ContextMenuStrip.Items[0].PerformClick();
                // Deleting d then b empties the category, and the category node itself is
                // selected.
                Assert.Same(Category(w, 3), Tree(w).SelectedNode);
                Assert.Empty(p.POIs);
            });
        }

        [Fact]
        public void UncheckedSetIsSkippedAtGenerate()
        {
            // Registers the data loaders before generating.
            JobUtil.RegisterLoaders();
            string dir = TestUtil.NewDir();
            Sta((w, d) =>
            {
                w.AddProject(PoiProject(dir, "A"));
                w.InitializeProject(w.Project);
                // The handle made in Sta lets the check raise its event at once, which clears
                // Enabled.
                Category(w, 3).Nodes[0].Checked = false;
                Assert.False(w.Project.POIs[0].Enabled);
                Click(w, "buttonGenerate_Click");
                // The output is still written, with no placemarks.
                Assert.Equal(0, Placemarks(dir, "out"));
                Category(w, 3).Nodes[0].Checked = true;
                // A new OutputDir keeps the second output apart from the first.
                w.Project.OutputDir = "again";
                Click(w, "buttonGenerate_Click");
                Assert.Equal(2, Placemarks(dir, "again"));
            });
        }

        [Fact]
        public void GenerateReportsResult()
        {
            JobUtil.RegisterLoaders();
            string dir = TestUtil.NewDir();
            Sta((w, d) =>
            {
                ToolStripStatusLabel status = Field<ToolStripStatusLabel>(w, "StatusLabel");
                w.InitializeProject(null);
                // An empty project only shows this message.
                Click(w, "buttonGenerate_Click");
                Assert.Equal(new[] { "There is no processable data defined." }, d.Seen);

                // Cleared first, so the added file's project, named A, is the one generated.
                w.Project = null;
                w.AddProject(PoiProject(dir, "A"));
                w.InitializeProject(w.Project);
                Click(w, "buttonGenerate_Click");
                Assert.Equal("Project A is finished with none errors and none warnings.", status.Text);
                Assert.Equal(2, Placemarks(dir, "out"));

                // an output folder that cannot be made: Create throws
                w.Project.OutputDir = Path.Combine(dir, "pois.csv", "x");
                Click(w, "buttonGenerate_Click");
                Assert.Equal("Can't process project 'A'. Critical error occured.", status.Text);
                // Seen[0] holds the earlier message about no data.
                Assert.StartsWith("Unknown error in application.", d.Seen[1]);
                // The failure leaves one error log in the project folder.
                Assert.Single(Directory.GetFiles(dir, "*_err.log"));
            });
        }

        [Fact]
        public void AboutShowsVersionAndLicences()
        {
            string lic = Path.Combine(Application.StartupPath, "3rdpartylic");
            // The licence folder beside the program is made before the window opens and removed
            // afterwards.
            Directory.CreateDirectory(lic);
            File.WriteAllText(Path.Combine(lic, "lib.txt"), "Lib licence text");
            try
            {
                Sta((w, d) =>
                {
                    Click(w, "buttonAbout_Click");
                    // The About box is no message box, so its whole text, licence file name and
                    // content included, is in Seen[0].
                    Assert.Contains("GalmeLioConverter V1.0.0.0", d.Seen[0]);
                    Assert.Contains("lib.txt", d.Seen[0]);
                    Assert.Contains("Lib licence text", d.Seen[0]);
                });
            }
            finally
            {
                Directory.Delete(lic, true);
            }
        }

        [Fact]
        public void HelpListsLanguagesAndOpensIndex()
        {
            string help = Path.Combine(Application.StartupPath, "help");
            Sta((w, d) =>
            {
                w.Show();
                // Without a help folder the list holds one entry.
                Assert.Equal(new object[] { "Not available" }, new ArrayList(Field<ComboBox>(w, "comboBoxHelp").Items).ToArray());
            });
            Directory.CreateDirectory(Path.Combine(help, "de"));
            Directory.CreateDirectory(Path.Combine(help, "en"));
            File.WriteAllText(Path.Combine(help, "en", "index.html"), "<html></html>");
            try
            {
                Sta((w, d) =>
                {
                    w.Show();
                    ComboBox languages = Field<ComboBox>(w, "comboBoxHelp");
                    // The two language folders plus one more entry.
                    Assert.Equal(3, languages.Items.Count);
                    languages.SelectedIndex = languages.Items.IndexOf("/de");
                    Click(w, "buttonHelp_Click");
                    // de has no index page, so an error message is shown.
                    Assert.StartsWith("No valid Help System available", d.Seen[0]);
                    languages.SelectedIndex = languages.Items.IndexOf("/en");
                    Click(w, "buttonHelp_Click");
                    // here no program opens web pages; what matters is that the index was found
                    Assert.All(d.Seen.GetRange(1, d.Seen.Count - 1), m => Assert.EndsWith("index.html", m));
                });
            }
            finally
            {
                Directory.Delete(help, true);
            }
        }

        [Fact]
        public void ExitAsksForUnsavedAndRunningGeneration()
        {
            Sta((w, d) =>
            {
                w.InitializeProject(null);
                // Shown, so that Exit can close it and dispose it.
                w.Show();
                Edit(w, "FileName", "edited.kml");
                d.Answer = DialogResult.Cancel;
                Click(w, "buttonExit_Click");
                // Cancel at the save prompt keeps the window open.
                Assert.False(w.IsDisposed);
                // Pretends a generation is running.
                typeof(MainWindow).GetField("genRuns", Private).SetValue(w, true);
                d.Answer = DialogResult.No;
                Click(w, "buttonExit_Click");
                Assert.False(w.IsDisposed);
                // The second Exit asked about unsaved changes, then about the running generation,
                // and the No to the latter kept the window.
                Assert.Equal(new[] { Unsaved, Unsaved, "Generation of KMZ is running.\n Are you sure to close the application?" }, d.Seen);
                typeof(MainWindow).GetField("genRuns", Private).SetValue(w, false);
                // With no generation running, No at the save prompt closes and disposes the
                // window.
                Click(w, "buttonExit_Click");
                Assert.True(w.IsDisposed);
            });
        }
    }
}
