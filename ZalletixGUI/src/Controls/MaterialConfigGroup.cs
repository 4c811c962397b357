/*
 * A small control that shows a material preview with a button under it for choosing a different
 * material. The Factory setter caches the factory's current game. ConfigMaterial hands each
 * assigned material to the embedded MaterialRenderingPanel. The button opens a MaterialDialog for
 * the current material's type; when the dialog returns a material, the control stores it and
 * redraws. The owner must set both Factory and ConfigMaterial before the button does anything;
 * until then a click only logs an error.
 */
using Zalletix.Framework.Logging;
using Zalletix.GUI.Dialog;
using Zalletix.Model;
using Zalletix.Model.Materials;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace Zalletix.GUI.Controls
{
    /// <summary>
    /// MaterialConfigGroup.
    /// </summary>
    public class MaterialConfigGroup : UserControl
    {
        #region Instance_Variables
        /// <summary>
        /// GroupBox.
        /// </summary>
        private GroupBox configImageGroup;

        /// <summary>
        /// Config Button.
        /// </summary>
        private Button configButton;

        /// <summary>
        /// Components.
        /// </summary>
        private Container components;

        /// <summary>
        /// Material.
        /// </summary>
        private Material material;

        /// <summary>
        /// MaterialRenderer.
        /// </summary>
        private MaterialRenderingPanel materialRenderingPanel;

        /// <summary>
        /// Game.
        /// </summary>
        private Game game = null;

        /// <summary>
        /// EditingModelFactory.
        /// </summary>
        private EditingModelFactory factory = null;
        #endregion

        #region Properties
        /// <summary>
        /// EditingModelFactory.
        /// </summary>
        public EditingModelFactory Factory
        {
            get
            {
                return this.factory;
            }
            set
            {
                this.factory = value;

                // The game is read only when a factory is assigned, so a later change of the
                // factory's current game isn't seen until Factory is set again. Assigning null
                // leaves the previously cached game in place.
                if (this.factory != null)
                {
                    this.game = this.factory.CurrentGame;
                }
            }
        }

        /// <summary>
        /// Material.
        /// </summary>
        public Material ConfigMaterial
        {
            get
            {
                return this.material;
            }
            set
            {
                this.material = value;
                // The panel gets the same reference but isn't redrawn here. The change shows after
                // a call to Render or at the panel's next paint.
                this.materialRenderingPanel.RenderingMaterial = value;
            }
        }

        /// <summary>
        /// LabelName.
        /// </summary>
        public string LabelName
        {
            get
            {
                return this.configImageGroup.Text;
            }
            set
            {
                this.configImageGroup.Text = value;
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public MaterialConfigGroup()
        {
            this.InitializeComponent();
        }
        #endregion

        #region Designer
        /// <summary>
        /// Dispose.
        /// </summary>
        /// <param name="disposing">disposing.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// InitializeComponent.
        /// </summary>
        private void InitializeComponent()
        {
            this.configImageGroup = new GroupBox();
            this.materialRenderingPanel = new MaterialRenderingPanel();
            this.configButton = new Button();
            this.configImageGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // configImageGroup
            // 
            this.configImageGroup.Controls.Add(this.materialRenderingPanel);
            this.configImageGroup.Controls.Add(this.configButton);
            this.configImageGroup.Dock = DockStyle.Fill;
            this.configImageGroup.Location = new Point(0, 0);
            this.configImageGroup.Name = "configImageGroup";
            this.configImageGroup.Size = new Size(96, 120);
            this.configImageGroup.TabIndex = 1;
            this.configImageGroup.TabStop = false;
            this.configImageGroup.Text = "画像";
            // 
            // materialRenderingPanel
            // 
            this.materialRenderingPanel.Location = new Point(16, 24);
            this.materialRenderingPanel.Name = "materialRenderingPanel";
            this.materialRenderingPanel.RenderingMaterial = null;
            this.materialRenderingPanel.Size = new Size(64, 64);
            this.materialRenderingPanel.TabIndex = 10;
            // 
            // configButton
            // 
            this.configButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.configButton.Location = new Point(8, 88);
            this.configButton.Name = "configButton";
            this.configButton.Size = new Size(80, 23);
            this.configButton.TabIndex = 9;
            this.configButton.Text = "設定";
            this.configButton.Click += new EventHandler(this.configButton_Click);
            // 
            // MaterialConfigGroup
            // 
            this.Controls.Add(this.configImageGroup);
            this.Name = "MaterialConfigGroup";
            this.Size = new Size(96, 120);
            this.configImageGroup.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #region Main_Methods
        /// <summary>
        /// Render.
        /// </summary>
        public void Render()
        {
            try
            {
                // The panel's Render catches its own exceptions; this catch covers anything thrown
                // before that.
                this.materialRenderingPanel.Render();
            }
            catch (Exception e)
            {
                Logger.Fatal(e.ToString());
            }
        }
        #endregion

        #region Event_Handlers
        /// <summary>
        /// ConfigButton Clicked.
        /// </summary>
        /// <param name="sender">sender.</param>
        /// <param name="e">e.</param>
        private void configButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Both checks are needed: the dialog is built from the current material's type,
                // and the cached game stands for whether a factory has been set.
                if (this.game != null && this.ConfigMaterial != null)
                {
                    MaterialDialog dialog = new MaterialDialog(this.factory, this.ConfigMaterial.MaterialType);

                    dialog.ShowDialog();

                    // A null result leaves the current material and preview unchanged, so closing
                    // the dialog without a choice keeps what was there.
                    if (dialog.ResultMaterial != null)
                    {
                        this.ConfigMaterial = dialog.ResultMaterial;
                        this.Render();
                    }
                    // The dialog is disposed explicitly because a form shown with ShowDialog is
                    // not disposed when it closes.
                    dialog.Dispose();
                    dialog = null;
                }
                else
                {
                    Logger.Error(@"Game is not set! ");
                }
            }
            catch (Exception ex)
            {
                Logger.Fatal(ex.ToString());
            }
        }
        #endregion

    }
}
