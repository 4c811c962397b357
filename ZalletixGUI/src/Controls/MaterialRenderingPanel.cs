/*
 * A 64 by 64 control that draws one material onto an inner panel that fills it. The material is
 * set through RenderingMaterial, and a MaterialRenderer built once in the constructor does the
 * drawing. The inner panel's Paint event calls Render, so the preview is redrawn whenever the
 * panel repaints; owners can also call Render directly after changing the material.
 */
using Zalletix.API.Realizations.UI.Renderers;
using Zalletix.Framework.Logging;
using Zalletix.Model;
using Zalletix.Model.Casts;
using Zalletix.Model.Materials;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Zalletix.GUI.Controls
{
    /// <summary>
    /// MaterialRenderingPanel.
    /// </summary>
    public class MaterialRenderingPanel : UserControl
    {
        #region Instance_Variables
        /// <summary>
        /// View Panel.
        /// </summary>
        private Panel viewImagePanel;

        /// <summary>
        /// Components.
        /// </summary>
        private Container components;

        /// <summary>
        /// MaterialRenderer.
        /// </summary>
        private MaterialRenderer renderer;

        /// <summary>
        /// Material.
        /// </summary>
        private Material material;
        #endregion

        #region Properties
        /// <summary>
        /// Material.
        /// </summary>
        public Material RenderingMaterial
        {
            get
            {
                return this.material;
            }
            set
            {
                // Setting the material does not invalidate or redraw the panel. The new material
                // appears at the next paint or explicit Render call.
                this.material = value;
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public MaterialRenderingPanel()
        {
            this.InitializeComponent();
            try
            {
                // If building the renderer fails, the failure is logged and renderer stays null.
                // The control still appears, but each later Render with a material throws inside
                // its try and is only logged.
                this.renderer = new MaterialRenderer();
            }
            catch (Exception e)
            {
                Logger.Fatal(e.ToString());
            }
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
            this.viewImagePanel = new Panel();
            this.SuspendLayout();
            // 
            // viewImagePanel
            // 
            this.viewImagePanel.Dock = DockStyle.Fill;
            this.viewImagePanel.Location = new Point(0, 0);
            this.viewImagePanel.Name = "viewImagePanel";
            this.viewImagePanel.Size = new Size(64, 64);
            this.viewImagePanel.TabIndex = 9;
            this.viewImagePanel.Paint += new PaintEventHandler(this.viewImagePanel_Paint);
            // 
            // MaterialRenderingPanel
            // 
            this.Controls.Add(this.viewImagePanel);
            this.Name = "MaterialRenderingPanel";
            this.Size = new Size(64, 64);
            this.ResumeLayout(false);
        }
        #endregion

        #region Design_Event_Handlers
        /// <summary>
        /// ViewPanel Paint
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void viewImagePanel_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                this.Render();

            }
            catch (Exception ex)
            {
                Logger.Fatal(ex.ToString());
            }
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
                // A null material skips drawing instead of passing null to the renderer.
                if (this.material != null)
                {
                    // The renderer gets the inner panel, not this control, so drawing goes to the
                    // same surface whose Paint event triggers it.
                    this.renderer.Render(this.viewImagePanel, this.material);
                }
            }
            catch (Exception e)
            {
                Logger.Fatal(e.ToString());
            }
        }
        #endregion

    }
}
