using System;
using System.Windows.Forms;
using ClientCategorizer.Commands;
using ServerInterface;

namespace ClientCategorizer
{
    /// <summary>
    /// View of a predefined-topics project: the project's topic categories in the category box,
    /// and files categorized by the topics the server finds in them.
    /// </summary>
    public class FormTopics : FormBase
    {
        private CategorizerClient server;
        private TreeViewEff ViewCategory;
        private MenuStrip menuStrip;
        private ToolStripMenuItem menuCategorize;
        private ToolStripMenuItem menuTopProject;
        private ToolStripMenuItem menuProjectSelect;
        private ToolStripMenuItem menuProjectDelete;

        internal FormTopics(IMainFrame main, IInfoProjects info) : base(main, info)
        {
            TypeProject = TYPE_PROJECT.TOPIC;
            server = main.server;
            InitializeComponent();

            // Runs after InitializeComponent, which creates ViewCategory and menuCategorize;
            // earlier, both would still be null here.
            new CommandToUIElementConnector(new CommandCategorizePredefined(this, ViewCategory), new UIToolStrip(menuCategorize));
        }

        private void InitializeComponent()
        {
            ViewCategory = new TreeViewEff { Dock = DockStyle.Fill, HideSelection = false, ShowNodeToolTips = true, Name = "ViewCategory" };
            groupBoxCategories.Controls.Add(ViewCategory);

            menuCategorize = new ToolStripMenuItem("&Categorize Documents", null, (s, e) => OnFilesCategorize()) { Enabled = false, Name = "menuCategorize" };
            ToolStripMenuItem menuFile = new ToolStripMenuItem("&File");
            menuFile.DropDownItems.AddRange(new ToolStripItem[] {
                menuCategorize,
                new ToolStripMenuItem("C&lear Documents Panel", null, OnViewResultsClear),
                new ToolStripSeparator(),
                new ToolStripMenuItem("&Exit", null, (s, e) => OnExit()) });

            menuProjectSelect = new ToolStripMenuItem("&Select");
            menuProjectDelete = new ToolStripMenuItem("&Delete");
            menuTopProject = new ToolStripMenuItem("&Project");
            menuTopProject.DropDownItems.AddRange(new ToolStripItem[] {
                menuProjectSelect,
                new ToolStripMenuItem("&Add", null, (s, e) => OnProjectAdd()),
                menuProjectDelete });
            menuTopProject.DropDownOpening += (s, e) => OnMenuProject_Open(menuProjectSelect, menuProjectDelete);

            ToolStripMenuItem menuHelp = new ToolStripMenuItem("&Help");
            menuHelp.DropDownItems.Add(new ToolStripMenuItem("&About", null, (s, e) => OnAbout()));

            menuStrip = new MenuStrip();
            menuStrip.Items.AddRange(new ToolStripItem[] { menuFile, menuTopProject, menuHelp });
            Controls.Add(menuStrip);
            Name = "FormTopics";
            Text = "SolreDor";
        }

        protected override bool IsDocumentsInResultView()
        {
            return ViewResults.isDocuments;
        }

        /// <summary>
        /// Each open adds the three server handlers again, so it must be paired with
        /// ProjectActiveClose, or every server event is handled twice.
        /// </summary>
        public override void ProjectActiveOpen()
        {
            UpdateUI_ProjectActiveChanged();
            server.eventCategorize_Completed += ServerEvent_Categorize_Completed;
            server.eventCategorize_ItemCategorizedEx += ServerEvent_Categorize_ItemCategorizedEx;
            server.eventCategorize_ItemError += ServerEvent_Categorize_ItemError;
        }

        /// <summary>
        /// Removes exactly the handlers ProjectActiveOpen added.
        /// </summary>
        public override void ProjectActiveClose()
        {
            server.eventCategorize_Completed -= ServerEvent_Categorize_Completed;
            server.eventCategorize_ItemCategorizedEx -= ServerEvent_Categorize_ItemCategorizedEx;
            server.eventCategorize_ItemError -= ServerEvent_Categorize_ItemError;
        }

        protected override void ModeUI_None()
        {
            IndicateBkgrOperationClose();
            ViewCategory.Clear();
            ViewResults.SetInitialState();
            labelProject.Text = "<none>";
            UpdateNameMainWindow();
        }

        /// <summary>
        /// Reloads the category tree from the server's current categories each time, rather than
        /// keeping the previous tree.
        /// </summary>
        protected override void ModeUI_Initial()
        {
            IndicateBkgrOperationClose();
            ViewCategory.Initialize(server.ReadColCategoryClient());
            ViewResults.SetInitialState();
            labelProject.Text = server.nameProject;
            UpdateNameMainWindow();
        }
    }
}
