/*
 * A modal dialog that lets the user pick one character from the current game and stores it on a
 * CharacterOrder. The constructor fills the combo box from the game's characters and preselects
 * the first. OK writes the chosen character into the order and closes with DialogResult.OK. Cancel
 * closes and leaves the order untouched. Combo positions are mapped straight back to indexes in
 * the game's character list, so the two must list the characters in the same order.
 */
using Zalletix.Framework.Logging;
using Zalletix.GUI.Helpers;
using Zalletix.Model;
using Zalletix.Model.Casts;
using Zalletix.Model.Processable.Orders;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Zalletix.GUI.Editor.Orders
{
    /// <summary>
    /// CharacterOrder Editor.
    /// </summary>
    [OrderEditor(typeof(CharacterOrder))]
    public class AddCharacterOrderEditor : Form
    {

        #region Instance_Variables
        /// <summary>
        /// Processable.
        /// </summary>
        private CharacterOrder order;

        /// <summary>
        /// EditingModelFactory.
        /// </summary>
        private EditingModelFactory factory;

        /// <summary>
        /// Components.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Cancel Button.
        /// </summary>
        private Button cancelButton;

        /// <summary>
        /// OK Button.
        /// </summary>
        private Button okButton;

        /// <summary>
        /// Character ComboBox.
        /// </summary>
        private ComboBox characterCombo;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="order">order</param>
        /// <param name="factory">factory</param>
        public AddCharacterOrderEditor(Order order, EditingModelFactory factory)
        {
            this.InitializeComponent();
            try
            {
                List<Character> list = new List<Character>();

                this.factory = factory;
                // An order of any other type gives null here. The combo is then left empty, and a
                // later OK click fails inside its try and is only logged, leaving the dialog open.
                this.order = order as CharacterOrder;

                //Initialize
                if (this.order != null)
                {
                    CommonEditHelper.AddAllItemsToComboBox(this.characterCombo, factory.CurrentGame.Characters, list);

                    // Preselecting index 0 lets OK work without the user touching the combo. In a
                    // game with no characters this assignment throws, and the catch below logs it.
                    this.characterCombo.SelectedIndex = 0;
                }
            }
            catch (Exception e)
            {
                Logger.Fatal(e);
            }
        }
        #endregion

        #region Event_Handlers
        /// <summary>
        /// OkButton Clicked.
        /// </summary>
        /// <param name="sender">sender.</param>
        /// <param name="e">e.</param>
        private void OkButton_Click(object sender, EventArgs e)
        {
            try
            {
                // The combo position is used directly as an index into Characters; for example,
                // the third entry (index 2) picks Characters[2]. An index of -1, meaning no
                // selection, throws here and keeps the dialog open.
                this.order.Character = this.factory.CurrentGame.Characters[this.characterCombo.SelectedIndex];
                // DialogResult is set before Close so the code that called ShowDialog sees OK.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                Logger.Fatal(ex);
            }
        }

        /// <summary>
        /// CancelButton Clicked.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void CancelButton_Click(object sender, EventArgs e)
        {
            try
            {
                // cancelButton carries DialogResult.Cancel, which is the result ShowDialog returns
                // on this path.
                this.Close();
            }
            catch (Exception ex)
            {
                Logger.Fatal(ex);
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
            this.cancelButton = new Button();
            this.okButton = new Button();
            this.characterCombo = new ComboBox();
            this.SuspendLayout();
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(222, 40);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(75, 23);
            this.cancelButton.TabIndex = 9;
            this.cancelButton.Text = "キャンセル";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new EventHandler(this.CancelButton_Click);
            // 
            // okButton
            // 
            this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.okButton.Location = new Point(141, 40);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(75, 23);
            this.okButton.TabIndex = 8;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new EventHandler(this.OkButton_Click);
            // 
            // characterCombo
            // 
            this.characterCombo.FormattingEnabled = true;
            this.characterCombo.Location = new Point(12, 12);
            this.characterCombo.Name = "characterCombo";
            this.characterCombo.Size = new Size(289, 20);
            this.characterCombo.TabIndex = 10;
            // 
            // AddCharacterOrderEditor
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(309, 75);
            this.ControlBox = false;
            this.Controls.Add(this.characterCombo);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Name = "AddCharacterOrderEditor";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "キャラクタの選択";
            this.ResumeLayout(false);
        }
        #endregion

    }
}
