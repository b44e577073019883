/*
 * Runs the converter's main window. A tree on the left mirrors the Project's nine feature lists,
 * and a PropertyGrid on the right edits whatever the selected tree node stands for. Loading,
 * adding, creating and deleting feature sets first change the Project and then rebuild the whole
 * tree through InitializeProject, the only place the tree is built. Generation runs Project.Create
 * on a worker thread while the click handler pumps messages until that thread ends, then reports
 * error and warning counts from Project.Context. The hasChangedData flag is set by grid edits and
 * added projects and cleared by save, load and new, and it drives the unsaved-changes prompt shown
 * before new, load and close.
 */
namespace GalmeLioConverter
{
	using System;
	using System.IO;
    using System.Drawing;
	using System.Globalization;
    using System.Threading;
	using System.ComponentModel;
	using System.Windows.Forms;
    using System.Collections.Generic;
    using DrariMex.GalmeLio.KMLCreator;
    using DrariMex.GalmeLio.Core;
    using Exception = System.Exception;

	public partial class MainWindow : System.Windows.Forms.Form
	{
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBoxProject;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.Button buttonLoad;
        private System.Windows.Forms.Button buttonNew;
        private System.Windows.Forms.TreeView treeViewProject;
        private System.Windows.Forms.GroupBox groupBoxGenerate;
        private System.Windows.Forms.Button buttonGenerate;
        private System.Windows.Forms.GroupBox groupBoxProperties;
        private System.Windows.Forms.PropertyGrid propertyGridSettings;
        private Button buttonAdd;
        private StatusStrip statusStrip;
        private ToolStripStatusLabel versionLabel;
        private ToolStripStatusLabel dummyStatusLabel;
        private Button buttonAbout;
        private GroupBox groupBoxSystem;
        private Button buttonExit;
		private ComboBox comboBoxHelp;
        private FlowLayoutPanel flowLayoutPanelProject;
		private Button buttonHelp;
		private GroupBox groupBoxHelp;
        /// <summary>
        /// Help root folder, always ending in a backslash and set during load; buttonHelp_Click
        /// appends a language folder name and an index file name to it.
        /// </summary>
        private string helpPath;
        private ToolStripStatusLabel StatusLabel;
        /// <summary>
        /// Worker that runs generate(); buttonGenerate_Click joins it, and so does
        /// MainWindow_Closing when the user confirms closing during a run.
        /// </summary>
        private Thread generationThread;
        /// <summary>
        /// True only while a generation run is in progress; MainWindow_Closing reads it to decide
        /// whether to warn before closing.
        /// </summary>
        private volatile bool genRuns;
        private ToolStripProgressBar GenProgressBar;
        /// <summary>
        /// Set when the user closes the window during generation, so the generate click handler
        /// skips its final UI updates on a form that is shutting down.
        /// </summary>
        private bool closed;
        /// <summary>
        /// Written by the worker thread in generate() when Project.Create throws, and read on the
        /// UI thread only after the worker has been joined.
        /// </summary>
        private bool hasError;
        /// <summary>
        /// Set by any property grid edit and cleared after a save, load, new project or the close
        /// prompt; ShowSaveDialogByChanges asks to save only when it is true.
        /// </summary>
        private bool hasChangedData;
        /// <summary>
        /// Folder handed to AboutBox, built from the executable's startup folder.
        /// </summary>
        private string licPath;

		/// <summary>
		/// Null until a project is loaded or InitializeProject runs; InitializeProject replaces a
		/// null with an empty Project, so code that runs after it can dereference this safely.
		/// </summary>
		public Project Project;

		public MainWindow()
		{
			// add UN-ISO 639-2 language support to format output in US English always
			CultureInfo newCulture = new System.Globalization.CultureInfo("en-US", false);
			// The culture is created with user overrides disabled, so numbers and dates on the UI
			// thread format the same way whatever the user's regional settings are.
			System.Windows.Forms.Application.CurrentCulture = newCulture;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            this.licPath = Application.StartupPath + @"\3rdpartylic";
            this.genRuns = false;
			this.StatusLabel.Visible = false;
			this.GenProgressBar.Visible = false;
            this.closed = false;
            this.hasError = false;
            this.hasChangedData = false;
            // Holds the result of the last Save As dialog, so ShowSaveDialogByChanges can tell
            // whether the user cancelled the save it triggered.
            this.saveDlgRes = DialogResult.None;

            this.versionLabel.Text = Version.ProgramName() + " V" + Version.VersionString();

            // The tree, form and grid events are wired here rather than in InitializeComponent,
            // which wires only the button clicks.
            this.treeViewProject.AfterSelect += new TreeViewEventHandler(this.treeViewProject_AfterSelect);
            this.treeViewProject.AfterCheck += new TreeViewEventHandler(this.treeViewProject_AfterCheck);
            this.treeViewProject.Leave += new EventHandler(this.treeViewProject_Leave);
            this.treeViewProject.BeforeSelect += new TreeViewCancelEventHandler(this.treeViewProject_BeforeSelect);
            this.Load += new EventHandler(MainWindow_Load);
            this.FormClosing += new FormClosingEventHandler(this.MainWindow_Closing);
            this.propertyGridSettings.PropertyValueChanged += new PropertyValueChangedEventHandler(this.propertyGridSettings_PropertyValueChanged);
            this.propertyGridSettings.SelectedObjectsChanged += new EventHandler(this.propertyGridSettings_SelectedObjectsChanged);
		}

        /// <summary>
        /// Each time a feature set is shown, switches every FormatableBool-converted property
        /// between fixed and free text: a value of exactly "true" or "false" makes the converter
        /// non-editable, and anything else, such as a custom expression, leaves it editable.
        /// </summary>
        private void propertyGridSettings_SelectedObjectsChanged(object sender, EventArgs e)
        {
            // Project objects and other selections are left alone; only Features objects carry
            // these formatable flags.
            if (!(this.propertyGridSettings.SelectedObject is Features)) { return; }

            PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(this.propertyGridSettings.SelectedObject);
            foreach (PropertyDescriptor pd in pdc)
            {
                if (pd.Converter is FormatableBool)
                {
                    string val = (string)pd.GetValue(this.propertyGridSettings.SelectedObject);
                    if (val == "true" || val == "false")
                    {
                        ((FormatableBool)pd.Converter).IsEditable = false;
                    }
                    else
                    {
                        ((FormatableBool)pd.Converter).IsEditable = true;
                    }
                }
            }
        }

        /// <summary>
        /// Clears the custom highlight colours from the whole tree before a new node is selected,
        /// undoing what treeViewProject_Leave painted.
        /// </summary>
        private void treeViewProject_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            // Color formating for selected/unselected treenodes
            foreach (TreeNode node in treeViewProject.Nodes)
            {
                // With the project node as the only root, this condition is true for every target
                // node: a child target differs from the root, and a root target has level 0, so
                // the full tree is always reset.
                if (node != e.Node || e.Node.Level == 0)
                {
                    ResetNodeHighlighting(node);
                }
            }
        }

        /// <summary>
        /// Recursively restores default window colours on the node and all of its descendants,
        /// depth first.
        /// </summary>
        private void ResetNodeHighlighting(TreeNode node)
        {
            node.ForeColor = SystemColors.WindowText;
            node.BackColor = SystemColors.Window;

            foreach (TreeNode n in node.Nodes)
            {
                ResetNodeHighlighting(n);
            }
        }

        /// <summary>
        /// Paints the selected node in highlight colours when focus leaves the tree, so the
        /// selection stays visible while the user works in the property grid.
        /// </summary>
        private void treeViewProject_Leave(object sender, EventArgs e)
        {
            // Color formating for selected/unselected treenodes
            TreeNode selectedNode = (TreeNode)treeViewProject.SelectedNode;
            if (selectedNode != null)
            {
                selectedNode.BackColor = SystemColors.Highlight;
                selectedNode.ForeColor = SystemColors.HighlightText;
            }
        }

        /// <summary>
        /// Keeps the tree and the grid in step after an edit and marks the project as changed.
        /// </summary>
        private void propertyGridSettings_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
		{
			// Renaming a feature set or changing its data source renames its tree node, so the
			// tree shows the new Name or DataUrl value.
			if(e.ChangedItem.PropertyDescriptor.Name == "Name" || e.ChangedItem.PropertyDescriptor.Name == "DataUrl")
			{
                // Category nodes at level 1 keep their text, because treeViewProject_AfterSelect
                // matches that text to choose which blank feature type to show.
                if (this.treeViewProject.SelectedNode.Level == 1) {}
				else {
                    this.treeViewProject.SelectedNode.Text = e.ChangedItem.Value.ToString();
                }
			}

            // Get elements property FormatableBool and set true/false texts uneditable!
            if (e.ChangedItem.PropertyDescriptor.Converter is FormatableBool)
            {
                // Repeats the editability rule of propertyGridSettings_SelectedObjectsChanged for
                // the single changed value, so typing "true" locks the field and any other text
                // unlocks it.
                if ((string)e.ChangedItem.Value == "true" || (string)e.ChangedItem.Value == "false")
                {
                    ((FormatableBool)e.ChangedItem.PropertyDescriptor.Converter).IsEditable = false;
                }
                else
                {
                    ((FormatableBool)e.ChangedItem.PropertyDescriptor.Converter).IsEditable = true;
                }

                // Reassigning the same object makes the grid rebuild its rows, so the converter's
                // new IsEditable state takes effect at once.
                this.propertyGridSettings.SelectedObject = this.propertyGridSettings.SelectedObject;
            }
            // Any grid edit counts as unsaved, even one that restores the old value.
            this.hasChangedData = true;
        }
        #region Dispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		/// <summary>
		/// Runs the unsaved-changes prompt first and then, if a generation run is active, asks for
		/// confirmation; cancelling either step keeps the window open.
		/// </summary>
		private void MainWindow_Closing(object sender, FormClosingEventArgs e)
		{
            // The prompt returns false when the user cancels it or cancels the save dialog it
            // opened.
            if (!this.ShowSaveDialogByChanges(sender, e)) {
                e.Cancel = true;
                return;
            }
            // Cleared so that closing does not prompt again.
            this.hasChangedData = false;

			if(this.genRuns)
			{
				DialogResult res = MessageBox.Show("Generation of KMZ is running.\n Are you sure to close the application?", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);

				if(res == DialogResult.Yes)
				{
                    // Waits at most 2 seconds for the worker; closing goes ahead even if the
                    // worker is still running after that.
                    this.generationThread.Join(2000);
                    this.genRuns = false;
					this.closed = true;
					// Setting closed before Application.Exit tells the still-running generate
					// click loop not to update controls afterwards.
					Application.Exit();
				}
				else if(res == DialogResult.No)
				{
					e.Cancel = true;
				}
			}
		}

		/// <summary>
		/// Shows a splash screen for a fixed 2 seconds while the main form is hidden, then fills
		/// the help language list.
		/// </summary>
		private void MainWindow_Load(object sender, EventArgs e)
		{
			// trick to show form invisible :-)
			this.Hide();
			SplashScreen ss = new SplashScreen();
			ss.Show();
			ss.Refresh();
			// Blocks the UI thread; nothing is processed on this form during the splash time.
			System.Threading.Thread.Sleep(2000);
			ss.Close();
			this.Show();

            // Index 0 is the designer's placeholder item, which buttonHelp_Click treats as "no
            // language chosen".
            this.comboBoxHelp.SelectedIndex = 0;
            this.helpPath = Application.StartupPath;
            this.helpPath += @"\help\";
            if (Directory.Exists(this.helpPath)) {
				string lang;
                foreach (string folder in Directory.GetDirectories(this.helpPath)) {
					// Strips the help root from the full folder path, leaving the bare folder
					// name; for example the help folder's subfolder "en" becomes the item "en".
					lang = folder.Replace(this.helpPath,"");
					this.comboBoxHelp.Items.Add(lang);
                }
            }
            // Only the placeholder remains when there is no help folder or it has no subfolders;
            // it is relabelled but stays at index 0, so the Show button still does nothing.
            if (this.comboBoxHelp.Items.Count == 1) {
                this.comboBoxHelp.Items[0] = "Not available";
            }
        }

		/// <summary>
		/// Returns false without changing anything when the file is missing, when Project.Read
		/// returns null, or when reading throws; otherwise it either adopts the project or merges
		/// it into the current one and returns true.
		/// </summary>
		public bool AddProject(string projectFilename)
		{
			if (!File.Exists(projectFilename))
			{
				return false;
			}

            try
            {
                // Any exception from reading or merging is swallowed by the catch below, which
                // turns it into a false result.
                Project newProject = Project.Read(projectFilename);
                if (newProject == null)
                {
                    return false;
                }

                // With no current project, the file becomes the project, and its path and folder
                // become the remembered file name and the working directory.
                if (this.Project == null)
                {
                    this.Project = newProject;
                    this.m_filename = projectFilename;

                    // Set current directory
                    DirectoryInfo dirInfo = Directory.GetParent(projectFilename);
                    // Makes the project file's folder the process working directory, just as load
                    // and save do.
                    Directory.SetCurrentDirectory(dirInfo.FullName);
                }
                else
                {
                    // Add new data to project
                    this.Project.BlockBuildings.AddRange(newProject.BlockBuildings);
                    // Merging appends every feature list of the added project to the current
                    // lists; the current project's own settings, such as its name, are kept.
                    this.Project.CadModels.AddRange(newProject.CadModels);
                    this.Project.Trees.AddRange(newProject.Trees);
                    this.Project.POIs.AddRange(newProject.POIs);
                    this.Project.Lines.AddRange(newProject.Lines);
                    this.Project.Polygons.AddRange(newProject.Polygons);
                    this.Project.Watermarks.AddRange(newProject.Watermarks);
                    this.Project.AerialImages.AddRange(newProject.AerialImages);
                    this.Project.NetworkLinks.AddRange(newProject.NetworkLinks);
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
		}

		/// <summary>
		/// Rebuilds the whole tree from the Project and selects the project node; every create,
		/// delete, add and load goes through here, so any existing node reference is stale once
		/// this returns.
		/// </summary>
		public void InitializeProject(Project project)
		{
			this.Project = project;
			if(this.Project == null)
			{
				// A null argument, as passed by buttonNew_Click or by a null read during load,
				// starts an empty project.
				this.Project = new Project();
			}

			// Old nodes are discarded rather than updated, which also drops their context menus
			// and delete closures.
			this.treeViewProject.Nodes.Clear();

			List<TreeNode> projectNodes = new List<TreeNode>();

			// The category order here fixes the order of the tree, and the display names must
			// match the strings used in treeViewProject_AfterSelect and GetFeaturesTreeNode.
			projectNodes.Add(CreateSubNode("Block buildings", this.Project.BlockBuildings.ToArray(), new EventHandler(CreateBlockBuildingsSetting)));
			projectNodes.Add(CreateSubNode("Cad models", this.Project.CadModels.ToArray(), new EventHandler(CreateCadModelsSetting)));
			projectNodes.Add(CreateSubNode("Trees", this.Project.Trees.ToArray(), new EventHandler(CreateTreesSetting)));
			projectNodes.Add(CreateSubNode("POIs", this.Project.POIs.ToArray(), new EventHandler(CreatePOIsSetting)));
			projectNodes.Add(CreateSubNode("Lines", this.Project.Lines.ToArray(), new EventHandler(CreateLinesSetting)));
			projectNodes.Add(CreateSubNode("Polygons", this.Project.Polygons.ToArray(), new EventHandler(CreatePolygonsSetting)));
			projectNodes.Add(CreateSubNode("Watermarks", this.Project.Watermarks.ToArray(), new EventHandler(CreateWatermarksSetting)));
            projectNodes.Add(CreateSubNode("Aerial images", this.Project.AerialImages.ToArray(), new EventHandler(CreateAerialImagesSetting)));
            projectNodes.Add(CreateSubNode("Network links", this.Project.NetworkLinks.ToArray(), new EventHandler(CreateNetworkLinksSetting)));

            // Corret checked status of subfeatures
            foreach (TreeNode node in projectNodes)
            {
                bool anyChildChecked = false;
                // A category with children is checked when at least one child is checked; an empty
                // category keeps the checked state that CreateSubNode gave it.
                if (node.Nodes.Count > 0)
                {
                    foreach (TreeNode feature in node.Nodes)
                    {
                        if (feature.Checked)
                        {
                            anyChildChecked = true;
                        }
                    }

                    // Example: Trees with two children, one checked and one not, ends checked; if
                    // neither child is checked it ends unchecked.
                    node.Checked = anyChildChecked;
                }
            }

            // The project node is given the grid so it can handle its own selection, and it holds
            // the nine categories as children.
            ProjectNode projectNode = new ProjectNode(this.Project, this.propertyGridSettings);
            projectNode.Nodes.AddRange(projectNodes.ToArray());

			projectNode.ExpandAll();
			this.treeViewProject.Nodes.Add(projectNode);
			// Selecting the root fires the tree's select events, which enable the grid for level
			// 0.
			this.treeViewProject.SelectedNode = projectNode;

			// The grid is pointed at the project explicitly after selection, so the project's
			// settings are shown whatever the selection events left there.
			this.propertyGridSettings.SelectedObject = Project;
            this.Text = Version.ProgramName() + "  " + this.Project.Name;
        }

		/// <summary>
		/// Builds one category node whose children are FeatureNodes for the given feature sets,
		/// each with its own Delete menu, plus a category menu that adds a new definition.
		/// </summary>
		private TreeNode CreateSubNode(string name, Features[] features, EventHandler creationHandler)
		{
			List<TreeNode> children = new List<TreeNode>();
			foreach(Features f in features)
			{
				// The child node gets the grid as well, so it can show its feature set when
				// selected.
				FeatureNode node = new FeatureNode(f, this.propertyGridSettings);
				children.Add(node);

				ToolStripMenuItem item = new ToolStripMenuItem();
				item.Text = "Delete";
				// Each Delete item captures its own feature set through CreateDeleteHandler, so
				// the handler always deletes the set its node was built for.
				item.Click += CreateDeleteHandler(f);
				item.DisplayStyle = ToolStripItemDisplayStyle.Text;

				ContextMenuStrip contextMenu = new ContextMenuStrip();
				contextMenu.Items.Add(item);
				node.ContextMenuStrip = contextMenu;
			}
            
			TreeNode tn = new TreeNode(name, children.ToArray());
            // The node's Name key equals its display text, which lets Nodes.Find(name, false) in
            // GetFeaturesTreeNode and the create handlers locate the category.
            tn.Name = name;
            // Starts checked; InitializeProject corrects this afterwards from the child states.
            tn.Checked = true;

			ToolStripMenuItem menuItem = new ToolStripMenuItem();
			// For example, the "Trees" category gets the menu text "Add a new Trees definition".
			menuItem.Text = "Add a new " + name + " definition";
			menuItem.Click += creationHandler;

			ContextMenuStrip newContextMenu = new ContextMenuStrip();
			newContextMenu.Items.Add(menuItem);
			tn.ContextMenuStrip = newContextMenu;

		    return tn;
		}        
        #region Initialize Component

	    private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainWindow));
            this.groupBoxProject = new System.Windows.Forms.GroupBox();
            this.flowLayoutPanelProject = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonNew = new System.Windows.Forms.Button();
            this.buttonLoad = new System.Windows.Forms.Button();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.buttonSave = new System.Windows.Forms.Button();
            this.treeViewProject = new System.Windows.Forms.TreeView();
            this.groupBoxGenerate = new System.Windows.Forms.GroupBox();
            this.buttonGenerate = new System.Windows.Forms.Button();
            this.groupBoxProperties = new System.Windows.Forms.GroupBox();
            this.propertyGridSettings = new System.Windows.Forms.PropertyGrid();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.StatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.GenProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.dummyStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.versionLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.buttonAbout = new System.Windows.Forms.Button();
            this.groupBoxSystem = new System.Windows.Forms.GroupBox();
            this.buttonExit = new System.Windows.Forms.Button();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.comboBoxHelp = new System.Windows.Forms.ComboBox();
            this.groupBoxHelp = new System.Windows.Forms.GroupBox();
            this.groupBoxProject.SuspendLayout();
            this.flowLayoutPanelProject.SuspendLayout();
            this.groupBoxGenerate.SuspendLayout();
            this.groupBoxProperties.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.groupBoxSystem.SuspendLayout();
            this.groupBoxHelp.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxProject
            // 
            this.groupBoxProject.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBoxProject.Controls.Add(this.flowLayoutPanelProject);
            this.groupBoxProject.Controls.Add(this.treeViewProject);
            this.groupBoxProject.Location = new System.Drawing.Point(3, 12);
            this.groupBoxProject.Name = "groupBoxProject";
            this.groupBoxProject.Size = new System.Drawing.Size(359, 548);
            this.groupBoxProject.TabIndex = 0;
            this.groupBoxProject.TabStop = false;
            this.groupBoxProject.Text = "Project";
            // 
            // flowLayoutPanelProject
            // 
            this.flowLayoutPanelProject.AutoSize = true;
            this.flowLayoutPanelProject.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanelProject.Controls.Add(this.buttonNew);
            this.flowLayoutPanelProject.Controls.Add(this.buttonLoad);
            this.flowLayoutPanelProject.Controls.Add(this.buttonAdd);
            this.flowLayoutPanelProject.Controls.Add(this.buttonSave);
            this.flowLayoutPanelProject.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.flowLayoutPanelProject.Location = new System.Drawing.Point(3, 506);
            this.flowLayoutPanelProject.Name = "flowLayoutPanelProject";
            this.flowLayoutPanelProject.Padding = new System.Windows.Forms.Padding(14, 5, 14, 5);
            this.flowLayoutPanelProject.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.flowLayoutPanelProject.Size = new System.Drawing.Size(353, 39);
            this.flowLayoutPanelProject.TabIndex = 4;
            // 
            // buttonNew
            // 
            this.buttonNew.Location = new System.Drawing.Point(17, 8);
            this.buttonNew.Name = "buttonNew";
            this.buttonNew.Size = new System.Drawing.Size(75, 23);
            this.buttonNew.TabIndex = 1;
            this.buttonNew.Text = "New";
            this.buttonNew.UseVisualStyleBackColor = true;
            this.buttonNew.Click += new System.EventHandler(this.buttonNew_Click);
            // 
            // buttonLoad
            // 
            this.buttonLoad.Location = new System.Drawing.Point(98, 8);
            this.buttonLoad.Name = "buttonLoad";
            this.buttonLoad.Size = new System.Drawing.Size(75, 23);
            this.buttonLoad.TabIndex = 2;
            this.buttonLoad.Text = "Load";
            this.buttonLoad.UseVisualStyleBackColor = true;
            this.buttonLoad.Click += new System.EventHandler(this.buttonLoad_Click);
            // 
            // buttonAdd
            // 
            this.buttonAdd.Location = new System.Drawing.Point(179, 8);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(75, 23);
            this.buttonAdd.TabIndex = 3;
            this.buttonAdd.Text = "Add";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // buttonSave
            // 
            this.buttonSave.Location = new System.Drawing.Point(260, 8);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(75, 23);
            this.buttonSave.TabIndex = 4;
            this.buttonSave.Text = "Save";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // treeViewProject
            // 
            this.treeViewProject.CheckBoxes = true;
            this.treeViewProject.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewProject.Location = new System.Drawing.Point(3, 16);
            this.treeViewProject.Name = "treeViewProject";
            this.treeViewProject.Size = new System.Drawing.Size(353, 529);
            this.treeViewProject.TabIndex = 0;
            // 
            // groupBoxGenerate
            // 
            this.groupBoxGenerate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxGenerate.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupBoxGenerate.Controls.Add(this.buttonGenerate);
            this.groupBoxGenerate.Location = new System.Drawing.Point(3, 568);
            this.groupBoxGenerate.Name = "groupBoxGenerate";
            this.groupBoxGenerate.Padding = new System.Windows.Forms.Padding(20, 9, 20, 9);
            this.groupBoxGenerate.Size = new System.Drawing.Size(455, 54);
            this.groupBoxGenerate.TabIndex = 2;
            this.groupBoxGenerate.TabStop = false;
            this.groupBoxGenerate.Text = "Output";
            // 
            // buttonGenerate
            // 
            this.buttonGenerate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonGenerate.Location = new System.Drawing.Point(20, 22);
            this.buttonGenerate.Name = "buttonGenerate";
            this.buttonGenerate.Size = new System.Drawing.Size(415, 23);
            this.buttonGenerate.TabIndex = 0;
            this.buttonGenerate.Text = "Generate";
            this.buttonGenerate.UseVisualStyleBackColor = true;
            this.buttonGenerate.Click += new System.EventHandler(this.buttonGenerate_Click);
            // 
            // groupBoxProperties
            // 
            this.groupBoxProperties.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxProperties.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupBoxProperties.Controls.Add(this.propertyGridSettings);
            this.groupBoxProperties.Location = new System.Drawing.Point(368, 12);
            this.groupBoxProperties.Name = "groupBoxProperties";
            this.groupBoxProperties.Size = new System.Drawing.Size(556, 548);
            this.groupBoxProperties.TabIndex = 1;
            this.groupBoxProperties.TabStop = false;
            this.groupBoxProperties.Text = "Properties";
            // 
            // propertyGridSettings
            // 
            this.propertyGridSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGridSettings.Location = new System.Drawing.Point(3, 16);
            this.propertyGridSettings.Name = "propertyGridSettings";
            this.propertyGridSettings.Size = new System.Drawing.Size(550, 529);
            this.propertyGridSettings.TabIndex = 0;
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StatusLabel,
            this.GenProgressBar});
            this.statusStrip.Location = new System.Drawing.Point(0, 626);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(927, 22);
            this.statusStrip.TabIndex = 3;
            // 
            // StatusLabel
            // 
            this.StatusLabel.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.StatusLabel.Name = "StatusLabel";
            this.StatusLabel.Padding = new System.Windows.Forms.Padding(0, 0, 15, 0);
            this.StatusLabel.Size = new System.Drawing.Size(15, 17);
            // 
            // GenProgressBar
            // 
            this.GenProgressBar.MarqueeAnimationSpeed = 10;
            this.GenProgressBar.Name = "GenProgressBar";
            this.GenProgressBar.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.GenProgressBar.Size = new System.Drawing.Size(160, 16);
            this.GenProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            // 
            // dummyStatusLabel
            // 
            this.dummyStatusLabel.Name = "dummyStatusLabel";
            this.dummyStatusLabel.Size = new System.Drawing.Size(866, 17);
            this.dummyStatusLabel.Spring = true;
            // 
            // versionLabel
            // 
            this.versionLabel.Name = "versionLabel";
            this.versionLabel.Size = new System.Drawing.Size(46, 17);
            this.versionLabel.Text = "Version";
            // 
            // buttonAbout
            // 
            this.buttonAbout.Location = new System.Drawing.Point(20, 22);
            this.buttonAbout.Name = "buttonAbout";
            this.buttonAbout.Size = new System.Drawing.Size(75, 23);
            this.buttonAbout.TabIndex = 0;
            this.buttonAbout.Text = "About";
            this.buttonAbout.UseVisualStyleBackColor = true;
            this.buttonAbout.Click += new System.EventHandler(this.buttonAbout_Click);
            // 
            // groupBoxSystem
            // 
            this.groupBoxSystem.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxSystem.Controls.Add(this.buttonExit);
            this.groupBoxSystem.Controls.Add(this.buttonAbout);
            this.groupBoxSystem.Location = new System.Drawing.Point(724, 568);
            this.groupBoxSystem.Name = "groupBoxSystem";
            this.groupBoxSystem.Padding = new System.Windows.Forms.Padding(20, 9, 20, 9);
            this.groupBoxSystem.Size = new System.Drawing.Size(200, 54);
            this.groupBoxSystem.TabIndex = 4;
            this.groupBoxSystem.TabStop = false;
            this.groupBoxSystem.Text = "System";
            // 
            // buttonExit
            // 
            this.buttonExit.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonExit.Location = new System.Drawing.Point(105, 22);
            this.buttonExit.Name = "buttonExit";
            this.buttonExit.Size = new System.Drawing.Size(75, 23);
            this.buttonExit.TabIndex = 1;
            this.buttonExit.Text = "Exit";
            this.buttonExit.UseVisualStyleBackColor = true;
            this.buttonExit.Click += new System.EventHandler(this.buttonExit_Click);
            // 
            // buttonHelp
            // 
            this.buttonHelp.Location = new System.Drawing.Point(20, 22);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new System.Drawing.Size(75, 23);
            this.buttonHelp.TabIndex = 0;
            this.buttonHelp.Text = "Show";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // comboBoxHelp
            // 
            this.comboBoxHelp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxHelp.FormattingEnabled = true;
            this.comboBoxHelp.Items.AddRange(new object[] {
            "Choose Language"});
            this.comboBoxHelp.Location = new System.Drawing.Point(110, 23);
            this.comboBoxHelp.Name = "comboBoxHelp";
            this.comboBoxHelp.Size = new System.Drawing.Size(124, 21);
            this.comboBoxHelp.TabIndex = 1;
            // 
            // groupBoxHelp
            // 
            this.groupBoxHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxHelp.Controls.Add(this.comboBoxHelp);
            this.groupBoxHelp.Controls.Add(this.buttonHelp);
            this.groupBoxHelp.Location = new System.Drawing.Point(464, 568);
            this.groupBoxHelp.Name = "groupBoxHelp";
            this.groupBoxHelp.Size = new System.Drawing.Size(254, 54);
            this.groupBoxHelp.TabIndex = 3;
            this.groupBoxHelp.TabStop = false;
            this.groupBoxHelp.Text = "Help";
            // 
            // MainWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(927, 648);
            this.Controls.Add(this.groupBoxHelp);
            this.Controls.Add(this.groupBoxSystem);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.groupBoxProperties);
            this.Controls.Add(this.groupBoxGenerate);
            this.Controls.Add(this.groupBoxProject);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MainWindow";
            this.Text = "GalmeLioConverter";
            this.groupBoxProject.ResumeLayout(false);
            this.groupBoxProject.PerformLayout();
            this.flowLayoutPanelProject.ResumeLayout(false);
            this.groupBoxGenerate.ResumeLayout(false);
            this.groupBoxProperties.ResumeLayout(false);
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.groupBoxSystem.ResumeLayout(false);
            this.groupBoxHelp.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Lets the selected node react first, then sets the grid according to tree depth: level 0
        /// is the project, level 1 a category, and deeper levels are individual feature sets.
        /// </summary>
        private void treeViewProject_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // e.Node is cast to the project's TreeNode type, whose OnSelect runs before the grid
            // changes below.
            if (e.Node is TreeNode)
            {
                ((TreeNode)e.Node).OnSelect();
            }

            // For a category, a fresh blank instance of the matching type is shown in a disabled
            // grid, so its properties can be browsed but not edited.
            if (e.Node.Level == 1)
            {
                this.propertyGridSettings.Enabled = false;
                System.Windows.Forms.TreeNode categoryNode = e.Node;
                Features blankFeatures = null;

                // These strings must match the category names given in InitializeProject; an
                // unmatched name leaves blankFeatures null and the grid keeps its previous
                // object.
                if (categoryNode.Text == "Aerial images")
                    blankFeatures = new AerialImages();
                else if (categoryNode.Text == "Block buildings")
                    blankFeatures = new BlockBuildings();
                else if (categoryNode.Text == "Cad models")
                    blankFeatures = new CadModels();
                else if (categoryNode.Text == "Lines")
                    blankFeatures = new Lines();
                else if (categoryNode.Text == "POIs")
                    blankFeatures = new PointsOfInterest();
                else if (categoryNode.Text == "Polygons")
                    blankFeatures = new Polygons();
                else if (categoryNode.Text == "Trees")
                    blankFeatures = new Trees();
                else if (categoryNode.Text == "Watermarks")
                    blankFeatures = new Watermarks();
                else if (categoryNode.Text == "Network links")
                    blankFeatures = new NetworkLinks();

                if (blankFeatures != null)
                {
                    this.propertyGridSettings.SelectedObject = blankFeatures;
                    System.Windows.Forms.GridItem rootNode = GetTopLevelNode(this.propertyGridSettings.SelectedGridItem);
                    // Selects the first top-level row of the new object, which is found by walking
                    // up from whatever row is currently selected.
                    this.propertyGridSettings.SelectedGridItem = rootNode.GridItems[0];
                }
            }
            else if (e.Node.Level > 1)
            {
                this.propertyGridSettings.Enabled = true;
                // For a feature set, the search runs after OnSelect, so it looks for a DataUrl row
                // in whatever object the grid shows by then, and focuses that row when one exists.
                System.Windows.Forms.GridItem dataUrlItem = FindGridItemInSubtreeByName("DataUrl", GetTopLevelNode(this.propertyGridSettings.SelectedGridItem));
                if (dataUrlItem != null)
                {
                    this.propertyGridSettings.SelectedGridItem = dataUrlItem;
                    this.propertyGridSettings.SelectedGridItem.Select();
                    this.propertyGridSettings.Focus();
                }
            }
            else if (e.Node.Level == 0)
            {
                this.propertyGridSettings.Enabled = true;
            }

            // Remembers the last selected node and grid object; buttonNew_Click and
            // buttonLoad_Click clear both.
            this.lastNode = e.Node;
            this.lastProperty = this.propertyGridSettings.SelectedObject;
        }

        System.Windows.Forms.TreeNode lastNode;
        object lastProperty;

        /// <summary>
        /// Follows Parent links until an item has none and returns that root of the grid item tree.
        /// </summary>
        private System.Windows.Forms.GridItem GetTopLevelNode(System.Windows.Forms.GridItem item)
        {
            if (item.Parent == null)
                return item;
            else
                return GetTopLevelNode(item.Parent);
        }

        /// <summary>
        /// Depth-first, pre-order search by row label that returns the first match, or null when no
        /// row in the subtree has that label.
        /// </summary>
        private System.Windows.Forms.GridItem FindGridItemInSubtreeByName(string name, System.Windows.Forms.GridItem root)
        {
            if (root.Label.Equals(name))
                return root;

            foreach (System.Windows.Forms.GridItem item in root.GridItems)
            {
                System.Windows.Forms.GridItem result = FindGridItemInSubtreeByName(name, item);
                if (result != null)
                    return result;
            }

            return null;
        }

        /// <summary>
        /// Passes every check-box change to the node itself, including changes made in code such as
        /// the checked-state correction in InitializeProject.
        /// </summary>
        private void treeViewProject_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (e.Node is TreeNode)
            {
                ((TreeNode)e.Node).OnCheck(e.Node.Checked);
            }
        }

        /// <summary>
        /// Default is None, so before any save the Cancel check in ShowSaveDialogByChanges cannot
        /// be true.
        /// </summary>
        private DialogResult saveDlgRes = DialogResult.None;

        /// <summary>
        /// Returns true when it is fine to go on: there are no changes, the user chose No, or the
        /// user chose Yes and the save dialog was not cancelled.
        /// </summary>
        private bool ShowSaveDialogByChanges(object sender, EventArgs e)
        {
            if (this.hasChangedData)
            {
                DialogResult res = MessageBox.Show("There are unsaved settings.\nDo you like to save it?", "Unsaved settings", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (res == DialogResult.Yes)
                {
                    this.buttonSave_Click(sender, e);
                    // buttonSave_Click records its dialog result in saveDlgRes, which is how a
                    // cancelled Save As cancels the whole action.
                    if (this.saveDlgRes == DialogResult.Cancel)
                    {
                        return false;
                    }
                }
                else if (res == DialogResult.Cancel)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Replaces the current project with an empty one after the unsaved-changes prompt, and
        /// resets the status text and the remembered selection.
        /// </summary>
        private void buttonNew_Click(object sender, EventArgs e)
        {
            if (!this.ShowSaveDialogByChanges(sender, e)) { return; }

            this.lastNode = null;
            this.lastProperty = null;
            this.StatusLabel.Text = "";
            this.StatusLabel.Visible = false;
            InitializeProject(null);
            this.treeViewProject.Focus();
            // The rebuilt tree always has exactly one root, so Nodes[0] is the new project node.
            this.treeViewProject.SelectedNode = this.treeViewProject.Nodes[0];
            this.hasChangedData = false;
        }

        private void buttonLoad_Click(object sender, EventArgs e)
        {
            if (!this.ShowSaveDialogByChanges(sender, e)) { return; }

            this.StatusLabel.Text = "";
            this.StatusLabel.Visible = false;

            // Starts in the folder of the last loaded or saved file, because the dialog is given
            // m_filename.
            OpenFileDialog openDlg = new OpenFileDialog();
            openDlg.Title = "Load project from...";
            openDlg.Filter = "GalmeLio files (*.galmelio)|*.galmelio|All files (*.*)|*.*";
            openDlg.FilterIndex = 0;
            openDlg.FileName = m_filename;
            openDlg.CheckFileExists = true;
            
            if (openDlg.ShowDialog() != DialogResult.OK) { return; }

            this.lastNode = null;
            this.lastProperty = null;
            
            try
            {
                // If reading throws, the catch below logs to the console and shows the error, so
                // the previous project and tree stay on screen with their unsaved flag.
                DrariMex.GalmeLio.KMLCreator.Project newProject = DrariMex.GalmeLio.KMLCreator.Project.Read(openDlg.FileName);
                InitializeProject(newProject);

                m_filename = openDlg.FileName;

                // Set current directory
                DirectoryInfo dirInfo = Directory.GetParent(openDlg.FileName);
                Directory.SetCurrentDirectory(dirInfo.FullName);
            }
            catch (Exception exp)
            {
                System.Console.WriteLine("Exception: {0}", exp.ToString());
                MessageBox.Show(exp.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Cleared only after a successful load.
            this.hasChangedData = false;
        }

        /// <summary>
        /// Always asks for a target path (Save As) and writes the whole project there; on cancel
        /// nothing changes except saveDlgRes.
        /// </summary>
        private void buttonSave_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveAsDlg = new SaveFileDialog();
            saveAsDlg.Title = "Save project as...";
            saveAsDlg.Filter = "GalmeLio files (*.galmelio)|*.galmelio|All files (*.*)|*.*";
            saveAsDlg.FilterIndex = 0;
            saveAsDlg.CheckPathExists = true;
            saveAsDlg.DefaultExt = ".galmelio";
            saveAsDlg.OverwritePrompt = true;
            saveAsDlg.ValidateNames = true;
            // The result is kept in the field because ShowSaveDialogByChanges reads it after
            // calling this handler.
            this.saveDlgRes = saveAsDlg.ShowDialog();
            if (this.saveDlgRes != DialogResult.OK) { return; }

            this.Project.Write(saveAsDlg.FileName);

            m_filename = saveAsDlg.FileName;

            // Set current directory
            DirectoryInfo dirInfo = Directory.GetParent(saveAsDlg.FileName);
            // The saved file's folder becomes the working directory, just as after a load.
            Directory.SetCurrentDirectory(dirInfo.FullName);

            this.hasChangedData = false;
        }
         
        /// <summary>
        /// Event occurs on user click on generate button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonGenerate_Click(object sender, EventArgs e)
        {
            this.hasError = false;

            // Is project not empty
            int count = 0;
            // Refreshes both controls so that pending edits are shown before the tree is counted.
            this.treeViewProject.Refresh();
            this.propertyGridSettings.Refresh();
            // Counts feature nodes, not Project lists; this works because InitializeProject
            // rebuilds the tree from the lists after every change. For example, 2 Trees and 1 POIs
            // give 3.
            foreach (System.Windows.Forms.TreeNode child in this.treeViewProject.Nodes[0].Nodes)
            {
                count += child.Nodes.Count;
            }
            if (count == 0)
            {
                MessageBox.Show("There is no processable data defined.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            this.Text = Version.ProgramName() + "  " + this.Project.Name;

            // Generate KMZ in separated thread
            this.generationThread = new Thread(generate);
            // The worker is started before genRuns is set and the buttons are disabled; all of
            // this happens on the UI thread before it pumps any messages, so no click can slip in
            // between.
            this.generationThread.Start();            

            // indicate running thread
            this.genRuns = true;

            // update ui elements
            this.buttonGenerate.Enabled = false;
            // Project-changing buttons are disabled during the run, while the grid and tree stay
            // usable.
            this.buttonNew.Enabled = false;
            this.buttonAdd.Enabled = false;
            this.buttonSave.Enabled = false;
            this.buttonLoad.Enabled = false;
            this.StatusLabel.Visible = true;
            this.StatusLabel.Text = "Generating KMZ ...";
            this.GenProgressBar.Visible = true;
            this.GenProgressBar.Value = 0;
            this.GenProgressBar.Minimum = 0;
            // The bar uses marquee style, so these values do not move it; it only signals
            // activity.
            this.GenProgressBar.Maximum = 100;

            try
            {
                // Keeps the UI thread responsive by pumping messages every 20 milliseconds until
                // the worker ends, instead of blocking on Join.
                while (this.generationThread.IsAlive)
                {
                    Application.DoEvents();

                    // check free ram
                    Microsoft.VisualBasic.Devices.ComputerInfo memInfo = new Microsoft.VisualBasic.Devices.ComputerInfo();
                    // Free physical memory is sampled on every pass through the loop.
                    ulong freeRAM = memInfo.AvailablePhysicalMemory;
                    // The limit is 10 × 1024 × 1024 bytes, that is 10 MiB; below it the loop ends
                    // with an OutOfMemoryException, the finally block still restores the UI, and
                    // the exception leaves this handler.
                    if (freeRAM < 10485760)
                    {
                        this.genRuns = false;
                        throw new OutOfMemoryException("Not enough RAM for current project");
                    }

                    Thread.Sleep(20);
                }
            }
            finally
            {
                // Waits up to 2 seconds for the worker after the loop ends or the memory check
                // throws.
                this.generationThread.Join(2000);

                // indicate terminated thread
                this.genRuns = false;

                // update ui elements if form wasn't closed
                if (!this.closed)
                {
                    // A clean run reports counts from Project.Context, and a run that threw inside
                    // generate() reports a critical error instead.
                    if (!this.hasError)
                    {
                        // A zero count is written as "none"; for example 3 errors and 0 warnings
                        // give "finished with 3 errors and none warnings".
                        string err = ((Project.Context.ErrCount > 0) ? Project.Context.ErrCount.ToString() : "none");
                        string warn = ((Project.Context.WarningCount > 0) ? Project.Context.WarningCount.ToString() : "none");

                        this.StatusLabel.Text = "Project " + this.Project.Name + " is finished with " + err + " errors and " + warn + " warnings.";
                    }
                    else
                    {
                        this.StatusLabel.Text = "Can't process project '" + this.Project.Name + "'. Critical error occured.";
                    }
                    
                    this.GenProgressBar.Visible = false;
                    this.buttonGenerate.Enabled = true;
                    this.buttonNew.Enabled = true;
                    this.buttonAdd.Enabled = true;
                    this.buttonSave.Enabled = true;
                    this.buttonLoad.Enabled = true;
                    this.propertyGridSettings.Refresh();
                }
            } // try -> finally
        }
                
        /// <summary>
        /// Create KMZ with project properties
        /// </summary>
        private void generate()
        {
            // Runs on the worker thread; every exception is caught here, so a failure ends the
            // thread normally and is signalled only through hasError.
            try
            {
                Project.Create(null);
            }
            catch (Exception exp)
            {                
                // An abort of the thread is ignored, so neither a message nor a log file nor the
                // error flag appears for it.
                if (!(exp is System.Threading.ThreadAbortException))
                {
                    if (exp is System.UnauthorizedAccessException)
                    {
                        // Access errors show their own message text; all other exceptions get a
                        // generic text with the message appended.
                        MessageBox.Show(exp.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        MessageBox.Show("Unknown error in application. Pleace contact your provider.\n\n" + exp.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    try
                    {
                        // write exp to file
                        DateTime curTime = DateTime.Now;
                        // Builds a minute-resolution name from local time in the pattern
                        // yyyyMMdd-HHmm, so two failures in the same minute write to the same file
                        // name.
                        String filename = String.Format("{0:0000}{1:00}{2:00}-{3:00}{4:00}", curTime.Year, curTime.Month, curTime.Day, curTime.Hour, curTime.Minute);
                        // A relative path, so the log is written to the current working directory,
                        // which load and save set to the project's folder.
                        using (StreamWriter sw = File.CreateText(filename + "_err.log"))
                        {
                            sw.WriteLine("[{0}]:{1}\n\n{2}", filename, exp.ToString(), exp.StackTrace);
                        }
                    }
                    catch { }
                    // Set after the log attempt; any failure to write the log is swallowed by the
                    // empty catch above.
                    this.hasError = true;
                }
            }
            // force garbage collector
            GC.Collect();
        }

        

        private void buttonChooseOutput_Click(object sender, EventArgs e)
        {
            OpenFileDialog chooseOutputDlg = new OpenFileDialog();
            chooseOutputDlg.CheckPathExists = true;
            chooseOutputDlg.ValidateNames = true;

            if (chooseOutputDlg.ShowDialog() != DialogResult.OK) { return; }
            this.Project.OutputDir = chooseOutputDlg.FileName;
        }

        #region Creation Handlers

        /// <summary>
        /// Appends a default BlockBuildings set, rebuilds the tree and selects the new node, which
        /// is the last child of its category.
        /// </summary>
        private void CreateBlockBuildingsSetting(object sender, EventArgs e)
		{
			this.Project.BlockBuildings.Add(new BlockBuildings());
			InitializeProject(this.Project);
			try
			{
                // The new set is the last in the list, so GetFeaturesTreeNode finds its category
                // and LastNode is the node just created; a lookup failure is swallowed and leaves
                // the selection as InitializeProject set it.
                TreeNode node = GetFeaturesTreeNode(this.Project.BlockBuildings[this.Project.BlockBuildings.Count - 1]);
				this.treeViewProject.SelectedNode = node.LastNode;
			}
			catch (Exception)
			{
			}
		}
		private void CreateCadModelsSetting(object sender, EventArgs e)
		{
			this.Project.CadModels.Add(new CadModels());
			InitializeProject(this.Project);
			try
			{
                TreeNode node = GetFeaturesTreeNode(this.Project.CadModels[this.Project.CadModels.Count - 1]);
				this.treeViewProject.SelectedNode = node.LastNode;
			}
			catch (Exception)
			{
			}
		}
		private void CreateTreesSetting(object sender, EventArgs e)
		{
			this.Project.Trees.Add(new Trees());
			InitializeProject(this.Project);
			try
			{
				TreeNode node = GetFeaturesTreeNode(this.Project.Trees[this.Project.Trees.Count - 1]);
				this.treeViewProject.SelectedNode = node.LastNode;
			}
			catch (Exception)
			{
			}
		}
		private void CreatePOIsSetting(object sender, EventArgs e)
		{
			this.Project.POIs.Add(new PointsOfInterest());
			InitializeProject(this.Project);
			try
			{
				TreeNode node = GetFeaturesTreeNode(this.Project.POIs[this.Project.POIs.Count - 1]);
				this.treeViewProject.SelectedNode = node.LastNode;
			}
			catch (Exception)
			{
			}
        }
        private void CreateLinesSetting(object sender, EventArgs e)
        {
            this.Project.Lines.Add(new Lines());
            InitializeProject(this.Project);
            try
            {
                TreeNode node = GetFeaturesTreeNode(this.Project.Lines[this.Project.Lines.Count - 1]);
                this.treeViewProject.SelectedNode = node.LastNode;
            }
            catch (Exception)
            {
            }
        }
		private void CreatePolygonsSetting(object sender, EventArgs e)
		{
			this.Project.Polygons.Add(new Polygons());
			InitializeProject(this.Project);
			try
			{
				TreeNode node = GetFeaturesTreeNode(this.Project.Polygons[this.Project.Polygons.Count - 1]);
				this.treeViewProject.SelectedNode = node.LastNode;
			}
			catch (Exception)
			{
			}
		}
		private void CreateWatermarksSetting(object sender, EventArgs e)
		{
			this.Project.Watermarks.Add(new Watermarks());
			InitializeProject(this.Project);
			try
			{
				TreeNode node = GetFeaturesTreeNode(this.Project.Watermarks[this.Project.Watermarks.Count - 1]);
				this.treeViewProject.SelectedNode = node.LastNode;
			}
			catch (Exception)
			{
			}
		}
		/// <summary>
		/// Same steps as the other create handlers, but the category is found directly by its node
		/// key instead of through GetFeaturesTreeNode.
		/// </summary>
		private void CreateAerialImagesSetting(object sender, EventArgs e)
		{
			this.Project.AerialImages.Add(new AerialImages());
			InitializeProject(this.Project);
			try
			{
				// Nodes.Find returns an empty array when the key is missing, so indexing it throws
				// and the empty catch keeps the project node selected.
				System.Windows.Forms.TreeNode node = this.treeViewProject.Nodes[0].Nodes.Find("Aerial images", false)[0];
				this.treeViewProject.SelectedNode = node.LastNode;
			}
			catch (Exception)
			{
			}
		}
		private void CreateNetworkLinksSetting(object sender, EventArgs e)
		{
            this.Project.NetworkLinks.Add(new NetworkLinks());
			InitializeProject(this.Project);
			try
			{
				System.Windows.Forms.TreeNode node = this.treeViewProject.Nodes[0].Nodes.Find("Network links", false)[0];
				this.treeViewProject.SelectedNode = node.LastNode;
			}
			catch (Exception)
			{
			}
		}

        #endregion

        #region Delete Handlers

        /// <summary>
        /// Returns a closure bound to one feature set, so each Delete menu item removes exactly the
        /// object its node was built for.
        /// </summary>
        private EventHandler CreateDeleteHandler(Features features)
		{
			return delegate(object sender, EventArgs e)
			{
				DeleteFeatures(features);
			};
		}

        /// <summary>
        /// Chooses the list by the runtime type name and lets the generic overload remove the set;
        /// a position above -1 triggers a tree rebuild and a new selection near the removed node.
        /// </summary>
        public void DeleteFeatures(Features features)
        {
            int position = -1;
            // The case strings are class names, not tree captions; "PointsOfInterest" maps to the
            // POIs list. An unknown type leaves position at -1 and nothing is rebuilt.
            switch (features.GetType().Name)
            {
                case "AerialImages":
                    position = DeleteFeatures<AerialImages>(this.Project.AerialImages, features);
                    break;
                case "BlockBuildings":
                    position = DeleteFeatures<BlockBuildings>(this.Project.BlockBuildings, features);
                    break;
                case "CadModels":
                    position = DeleteFeatures<CadModels>(this.Project.CadModels, features);
                    break;
                case "Lines":
                    position = DeleteFeatures<Lines>(this.Project.Lines, features);
                    break;
                case "PointsOfInterest":
                    position = DeleteFeatures<PointsOfInterest>(this.Project.POIs, features);
                    break;
                case "Polygons":
                    position = DeleteFeatures<Polygons>(this.Project.Polygons, features);
                    break;
                case "Trees":
                    position = DeleteFeatures<Trees>(this.Project.Trees, features);
                    break;
                case "Watermarks":
                    position = DeleteFeatures<Watermarks>(this.Project.Watermarks, features);
                    break;
                case "NetworkLinks":
                    position = DeleteFeatures<NetworkLinks>(this.Project.NetworkLinks, features);
                    break;
            }

            if (position > -1)
            {
                InitializeProject(this.Project);
                TreeNode parentNode = GetFeaturesTreeNode(features);
                // The lookup runs after the rebuild, so it finds the category node in the new
                // tree.
                SetPrecedingChildActive(parentNode, position);
            }
        }

        /// <summary>
        /// Retuns parent TreeNode of given children where search string is "[child.Name]"
        /// </summary>
        /// <param name="features">Features who's parent TreeNode should be found</param>
        /// <returns>The tree node or null if not found</returns>
        private TreeNode GetFeaturesTreeNode(Features features)
        {
            // Maps the runtime type to its category caption; the check order does not matter while
            // these feature types stay distinct.
            string search = "";
            if (features is AerialImages)
                search = "Aerial images";
            else if (features is BlockBuildings)
                search = "Block buildings";
            else if (features is CadModels)
                search = "Cad models";
            else if (features is Lines)
                search = "Lines";
            else if (features is PointsOfInterest)
                search = "POIs";
            else if (features is Polygons)
                search = "Polygons";
            else if (features is Trees)
                search = "Trees";
            else if (features is Watermarks)
                search = "Watermarks";
            else if (features is NetworkLinks)
                search = "Network links";
            else
                return null;

            try
            {
                // Searches only the direct children of the project node by key, which
                // CreateSubNode sets to the caption.
                return (TreeNode)this.treeViewProject.Nodes[0].Nodes.Find(search, false)[0];
            }
            catch (Exception) { }
            return null;
        }

        /// <summary>
        /// Sets a neighbouring node in children collection active:
        /// the preceding node, or the following node if position is the first one.
        /// </summary>
        /// <param name="node">Node which contains children</param>
        /// <param name="position">Node position</param>
        private void SetPrecedingChildActive(TreeNode node, int position)
        {
            // Sets node itself active if node == null or node has no children
            if (node == null | node.Nodes.Count == 0)
            {
                // The root of the tree is selected whenever the category is empty.
                this.treeViewProject.SelectedNode = node;
                return;
            }
            
            // Set last node active
            if (position == -1) { this.treeViewProject.SelectedNode = node.LastNode; return; }          
            
            // Set first node
            if (node.Nodes.Count == 1) { this.treeViewProject.SelectedNode = node.Nodes[0]; return; }            
            
            // Set preceding node
            if (position == 0) { this.treeViewProject.SelectedNode = node.Nodes[position]; return; }
            // Example: deleting the set at position 2 from [a, b, c, d] leaves [a, b, d], and
            // Nodes[1] selects b, the node that came before it.
            this.treeViewProject.SelectedNode = node.Nodes[position - 1];
        }

        #endregion

        /// <summary>
        /// Merges another project file into the current one and rebuilds the tree; the
        /// unsaved-changes prompt is not shown, and a merged file marks the project changed.
        /// </summary>
        private void buttonAdd_Click(object sender, EventArgs e)
        {
            OpenFileDialog openDlg = new OpenFileDialog();
            openDlg.Title = "Add a project...";
            openDlg.Filter = "GalmeLio files (*.galmelio)|*.galmelio|All files (*.*)|*.*";
            openDlg.FilterIndex = 0;
            openDlg.FileName = m_filename;
            openDlg.CheckFileExists = true;

            if (openDlg.ShowDialog() != DialogResult.OK) { return; }

            // The tree is rebuilt either way; with no current project and a failed read, this
            // leads to an empty project.
            if (AddProject(openDlg.FileName))
                this.hasChangedData = true;
            InitializeProject(this.Project);
        }

        private void buttonAbout_Click(object sender, EventArgs e)
        {
            // The about dialog is modal, so the main window waits until it closes.
            AboutBox about = new AboutBox(this.licPath);
            about.ShowDialog();
        }

        private void buttonExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void buttonHelp_Click(object sender, EventArgs e)
        {
            // Index 0 is the placeholder, either "Choose Language" or "Not available", so no help
            // opens.
            if (this.comboBoxHelp.SelectedIndex == 0) { return; }
            // The selected language folder's index.html is tried first, with index.htm as the
            // fallback.
            string path = this.helpPath + this.comboBoxHelp.SelectedItem + @"\index.html";
            if (!File.Exists(path)) {
                path = this.helpPath + this.comboBoxHelp.SelectedItem + @"\index.htm";
                if (!File.Exists(path)) {
                    string error = "No valid Help System available trying to use " + path + "(l)";
                    MessageBox.Show(error, Version.ProgramName(), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    return;
                }
            }
            try {
                // The shell opens the page with whatever program is associated with it; any start
                // failure is reported in a message box.
                System.Diagnostics.Process.Start(path);
            } catch {
                string error = "Not able to launch Help System trying to use " + path;
                MessageBox.Show(error, Version.ProgramName(), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Path of the last loaded, adopted or saved project file; used to prefill the open dialogs
        /// and empty until one of those happens.
        /// </summary>
        private string m_filename = "";
	}
}
