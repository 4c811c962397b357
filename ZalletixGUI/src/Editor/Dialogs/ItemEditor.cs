/*
 * Loads one Item's settings into a docked editing form, lets the user change them, and writes the
 * control values back to the item only when OK is pressed. The constructor copies each property
 * into a control and maps the item's equipment kind to a combo index through equipmentPoints. It
 * also fills the equipped-status table that the grid shows. Use effects work differently: adding
 * or removing one changes item.UseEffects at once, so Cancel, which only closes the form, keeps
 * those changes. Most handlers catch any exception and log it as fatal instead of letting it
 * escape.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using Zalletix.Framework.Commands;
using Zalletix.Framework.Logging;
using Zalletix.GUI.Controls;
using Zalletix.GUI.Editor.Orders;
using Zalletix.GUI.Helpers;
using Zalletix.GUI.Model;
using Zalletix.Model;
using Zalletix.Model.Casts;
using Zalletix.Model.Processable.Attributes;
using Zalletix.Model.Processable.Orders;

using WeifenLuo.WinFormsUI.Docking;

namespace Zalletix.GUI.Editor.Dialogs
{
    public class ItemEditor : DockContent
    {
        private System.Windows.Forms.GroupBox basicSettingGroupBox;
        private System.Windows.Forms.TextBox nameTextBox;
        private System.Windows.Forms.Label nameLabel;
        private System.Windows.Forms.TextBox priceTextBox;
        private System.Windows.Forms.Label priceLabel;
        private System.Windows.Forms.Label salePriceLabel;
        private System.Windows.Forms.TextBox salePriceTextBox;
        private System.Windows.Forms.Label equipmentKindLabel;
        private System.Windows.Forms.GroupBox configureUseGroup;
        private System.Windows.Forms.Label attackNumberLabel;
        private System.Windows.Forms.Label equipTargetLabel;
        private System.Windows.Forms.GroupBox configImageGroup;
        private System.Windows.Forms.CheckBox salableCheckBox;
        private System.Windows.Forms.CheckBox disposableCheckBox;
        private System.Windows.Forms.GroupBox equipMagicGroup;
        private System.Windows.Forms.ComboBox equipMagicComboBox;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button acceptButton;
        private System.Windows.Forms.Label canHaveNumberLabel;
        private System.Windows.Forms.CheckBox usableCheckBox;
        private System.Windows.Forms.CheckBox equipableCheckBox;
        private System.Data.DataView equipedStatusDataView;
        private System.Data.DataSet statusDataSet;
        private System.Data.DataColumn equipedStatusItem;
        private System.Data.DataColumn equipedUpStatusValue;
        private System.Windows.Forms.Label successRateLabel;
        private System.Windows.Forms.Label useTargetLabel;
        private System.Windows.Forms.DataGrid equippedStatusDataGrid;
        private System.Data.DataTable equippedStatusTable;
        private System.Windows.Forms.TextBox canHaveNumberTextBox;
        private System.Windows.Forms.CheckBox canUseOnBattleCheckBox;
        private System.Windows.Forms.TextBox usableNumberText;
        private System.Windows.Forms.GroupBox usableGroup;
        private System.Windows.Forms.GroupBox useEquipGroup;
        private System.Windows.Forms.Label usableNumberLabel;
        private System.Windows.Forms.CheckBox removeAtUsingCheckBox;
        private System.Windows.Forms.ComboBox useTargetComboBox;
        private System.Windows.Forms.TextBox successRateText;
        private System.Windows.Forms.ComboBox equipmentKindComboBox;
        private System.ComponentModel.Container components;

        private System.Windows.Forms.CheckBox canUseOnFieldCheckBox;
        private System.Windows.Forms.ComboBox equipTargetComboBox;
        private System.Windows.Forms.GroupBox useEffectGroup;
        private MaterialConfigGroup configFaceImageGroup;
        private MaterialConfigGroup configUsingImageGroup;
        private MaterialConfigGroup configBattleImageGroup;
        private System.Windows.Forms.TextBox attackNumberText;
        private System.Windows.Forms.CheckBox removeAtBattleCheckBox;
        private System.Windows.Forms.Button removeEffectButton;
        private System.Windows.Forms.Button addEffectButton;
        private System.Windows.Forms.GroupBox configureEquipGroup;

        /// <summary>
        /// The item being edited, cast with as from editedEntity.Editable; every handler reads and
        /// writes this object directly.
        /// </summary>
        Item item;

        EditedEntity editedEntity;

        Game game;

        /// <summary>
        /// Equipment points that AddAllItemsToComboBox adds alongside the kind combo's entries; the
        /// constructor and OK both treat index i here as the point shown at combo index i.
        /// </summary>
        ArrayList equipmentPoints;
        private System.Windows.Forms.ListView useEffectList;

        EditingModelFactory editingModelFactory;

        public ItemEditor(EditedEntity editedEntity, EditingModelFactory factory, Dispatcher dispatcher)
        {
            // Must run first: every control field stays null until the designer code creates it.
            InitializeComponent();


            try
            {
                this.editedEntity = editedEntity;

                item = this.editedEntity.Editable as Item;

                this.game = factory.CurrentGame;
                this.editingModelFactory = factory;

                this.equipmentPoints = new ArrayList();
                // The target combos are filled before their SelectedIndex is set below, because
                // setting an index past the end of a combo's items throws.
                CommonEditHelper.SetTargetToComboBox(this.useTargetComboBox);
                CommonEditHelper.SetTargetToComboBox(this.equipTargetComboBox);
                CommonEditHelper.AddAllItemsToComboBox
                    (this.equipmentKindComboBox, game.EquipmentPoints, equipmentPoints);


                this.nameTextBox.Text = this.item.Name;
                this.priceTextBox.Text = item.Price.ToString();
                this.salePriceTextBox.Text = item.SalePrice.ToString();
                this.canHaveNumberTextBox.Text = item.CanHaveNumber.ToString();
                this.salableCheckBox.Checked = item.IsSalable;
                this.disposableCheckBox.Checked = item.IsDisposable;
                this.usableCheckBox.Checked = item.CanUse;
                this.equipableCheckBox.Checked = item.CanEquip;
                this.canUseOnFieldCheckBox.Checked = item.CanUseOnField;
                this.canUseOnBattleCheckBox.Checked = item.CanUseOnBattle;
                this.usableNumberText.Text = item.UsableNumber.ToString();
                this.removeAtUsingCheckBox.Checked = item.IsRemoveAtUsing;
                this.useTargetComboBox.SelectedIndex = item.UseTarget;
                this.successRateText.Text = item.SuccessRate.ToString();
                // Finds the combo index whose point ID equals item.EquipmentKind, falling back to
                // 0 when none match; with IDs 3, 5, 7 and EquipmentKind 5 the loop stops at index
                // 1.
                int limit = this.equipmentPoints.Count;
                int selectedEquipmentKindIndex = 0;
                for(int i = 0 ; i < limit ; i++)
                {
                    EquipmentPoint point = (EquipmentPoint)this.equipmentPoints[i];
                    if(point.ID == item.EquipmentKind)
                    {
                        selectedEquipmentKindIndex = i;
                        break;
                    }
                }
                // With an empty equipmentPoints list, index 0 does not exist and this assignment
                // throws into the catch below.
                this.equipmentKindComboBox.SelectedIndex = selectedEquipmentKindIndex;
                this.equipTargetComboBox.SelectedIndex = item.EquipTarget;
                this.attackNumberText.Text = item.AttackNumber.ToString();
                this.removeAtBattleCheckBox.Checked = item.IsRemoveAtBattle;

                // Fills the table named EquippedStatusTable from the item's status; OK reads the
                // same table back by that name, so it must match the TableName set in
                // InitializeComponent.
                CommonEditHelper.SetStatusToDataTable(
                    this.item.EquippedStatus,
                    statusDataSet.Tables["EquippedStatusTable"],
                    this.editingModelFactory.CurrentGame.GlossaryList);


                // Each image group gets the factory here, and the item's matching material below;
                // OK reads ConfigMaterial back from each group.
                configFaceImageGroup.Factory = this.editingModelFactory;
                configUsingImageGroup.Factory = this.editingModelFactory;
                configBattleImageGroup.Factory = this.editingModelFactory;

                if(item != null)
                {
                    configFaceImageGroup.ConfigMaterial   = item.Image;
                    configUsingImageGroup.ConfigMaterial  = item.EffectImage;
                    configBattleImageGroup.ConfigMaterial = item.BattleImage;
                }

                // Each list entry carries an Order that the double-click and remove handlers read
                // back from its Tag.
                CommonListViewDesigner.AddAllItems(
                    useEffectList, item.UseEffects, 14);

                // Needed because setting Checked above raises CheckedChanged only when the value
                // differs from the designer default, so an item that cannot be equipped would
                // otherwise leave the equip group enabled.
                ChangeUIByConfiguredValue();
            }
            catch(Exception ex)
            {
                // The exception is not rethrown, so the form still opens with whatever was loaded
                // before the failing line plus designer defaults.
                Logger.Fatal(ex.ToString());            
            }
        }

        /// <summary>
        /// 使用されているリソースに対し、後処理を実行します。
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Builds the layout and the DataSet, DataTable and DataView chain behind the status grid;
        /// the view forbids adding and deleting rows, so the grid can only change values in rows
        /// the constructor loaded.
        /// </summary>
        void InitializeComponent()
        {
            this.basicSettingGroupBox = new System.Windows.Forms.GroupBox();
            this.canHaveNumberTextBox = new System.Windows.Forms.TextBox();
            this.canHaveNumberLabel = new System.Windows.Forms.Label();
            this.usableGroup = new System.Windows.Forms.GroupBox();
            this.canUseOnBattleCheckBox = new System.Windows.Forms.CheckBox();
            this.canUseOnFieldCheckBox = new System.Windows.Forms.CheckBox();
            this.disposableCheckBox = new System.Windows.Forms.CheckBox();
            this.salableCheckBox = new System.Windows.Forms.CheckBox();
            this.useEquipGroup = new System.Windows.Forms.GroupBox();
            this.equipableCheckBox = new System.Windows.Forms.CheckBox();
            this.usableCheckBox = new System.Windows.Forms.CheckBox();
            this.salePriceTextBox = new System.Windows.Forms.TextBox();
            this.salePriceLabel = new System.Windows.Forms.Label();
            this.priceTextBox = new System.Windows.Forms.TextBox();
            this.priceLabel = new System.Windows.Forms.Label();
            this.nameTextBox = new System.Windows.Forms.TextBox();
            this.nameLabel = new System.Windows.Forms.Label();
            this.configureEquipGroup = new System.Windows.Forms.GroupBox();
            this.equipMagicGroup = new System.Windows.Forms.GroupBox();
            this.equipMagicComboBox = new System.Windows.Forms.ComboBox();
            this.removeAtBattleCheckBox = new System.Windows.Forms.CheckBox();
            this.equipTargetComboBox = new System.Windows.Forms.ComboBox();
            this.equipTargetLabel = new System.Windows.Forms.Label();
            this.attackNumberText = new System.Windows.Forms.TextBox();
            this.attackNumberLabel = new System.Windows.Forms.Label();
            this.equippedStatusDataGrid = new System.Windows.Forms.DataGrid();
            this.equipedStatusDataView = new System.Data.DataView();
            this.equippedStatusTable = new System.Data.DataTable();
            this.equipedStatusItem = new System.Data.DataColumn();
            this.equipedUpStatusValue = new System.Data.DataColumn();
            this.equipmentKindLabel = new System.Windows.Forms.Label();
            this.equipmentKindComboBox = new System.Windows.Forms.ComboBox();
            this.configureUseGroup = new System.Windows.Forms.GroupBox();
            this.useEffectGroup = new System.Windows.Forms.GroupBox();
            this.useEffectList = new System.Windows.Forms.ListView();
            this.removeEffectButton = new System.Windows.Forms.Button();
            this.addEffectButton = new System.Windows.Forms.Button();
            this.successRateText = new System.Windows.Forms.TextBox();
            this.successRateLabel = new System.Windows.Forms.Label();
            this.useTargetComboBox = new System.Windows.Forms.ComboBox();
            this.useTargetLabel = new System.Windows.Forms.Label();
            this.removeAtUsingCheckBox = new System.Windows.Forms.CheckBox();
            this.usableNumberText = new System.Windows.Forms.TextBox();
            this.usableNumberLabel = new System.Windows.Forms.Label();
            this.configImageGroup = new System.Windows.Forms.GroupBox();
            this.configBattleImageGroup = new Zalletix.GUI.Controls.MaterialConfigGroup();
            this.configUsingImageGroup = new Zalletix.GUI.Controls.MaterialConfigGroup();
            this.configFaceImageGroup = new Zalletix.GUI.Controls.MaterialConfigGroup();
            this.cancelButton = new System.Windows.Forms.Button();
            this.acceptButton = new System.Windows.Forms.Button();
            this.statusDataSet = new System.Data.DataSet();
            this.basicSettingGroupBox.SuspendLayout();
            this.usableGroup.SuspendLayout();
            this.useEquipGroup.SuspendLayout();
            this.configureEquipGroup.SuspendLayout();
            this.equipMagicGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.equippedStatusDataGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.equipedStatusDataView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.equippedStatusTable)).BeginInit();
            this.configureUseGroup.SuspendLayout();
            this.useEffectGroup.SuspendLayout();
            this.configImageGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.statusDataSet)).BeginInit();
            this.SuspendLayout();
            // 
            // basicSettingGroupBox
            // 
            this.basicSettingGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.basicSettingGroupBox.Controls.Add(this.canHaveNumberTextBox);
            this.basicSettingGroupBox.Controls.Add(this.canHaveNumberLabel);
            this.basicSettingGroupBox.Controls.Add(this.usableGroup);
            this.basicSettingGroupBox.Controls.Add(this.disposableCheckBox);
            this.basicSettingGroupBox.Controls.Add(this.salableCheckBox);
            this.basicSettingGroupBox.Controls.Add(this.useEquipGroup);
            this.basicSettingGroupBox.Controls.Add(this.salePriceTextBox);
            this.basicSettingGroupBox.Controls.Add(this.salePriceLabel);
            this.basicSettingGroupBox.Controls.Add(this.priceTextBox);
            this.basicSettingGroupBox.Controls.Add(this.priceLabel);
            this.basicSettingGroupBox.Controls.Add(this.nameTextBox);
            this.basicSettingGroupBox.Controls.Add(this.nameLabel);
            this.basicSettingGroupBox.Location = new System.Drawing.Point(8, 8);
            this.basicSettingGroupBox.Name = "basicSettingGroupBox";
            this.basicSettingGroupBox.Size = new System.Drawing.Size(463, 128);
            this.basicSettingGroupBox.TabIndex = 11;
            this.basicSettingGroupBox.TabStop = false;
            this.basicSettingGroupBox.Text = "アイテムの基本設定";
            // 
            // canHaveNumberTextBox
            //
            this.canHaveNumberTextBox.Location = new System.Drawing.Point(104, 64);
            this.canHaveNumberTextBox.Name = "canHaveNumberTextBox";
            this.canHaveNumberTextBox.Size = new System.Drawing.Size(48, 19);
            this.canHaveNumberTextBox.TabIndex = 15;
            this.canHaveNumberTextBox.Text = "0";
            // 
            // canHaveNumberLabel
            // 
            this.canHaveNumberLabel.Location = new System.Drawing.Point(8, 64);
            this.canHaveNumberLabel.Name = "canHaveNumberLabel";
            this.canHaveNumberLabel.Size = new System.Drawing.Size(100, 23);
            this.canHaveNumberLabel.TabIndex = 14;
            this.canHaveNumberLabel.Text = "同時所持可能数";
            // 
            // usableGroup
            // 
            this.usableGroup.Controls.Add(this.canUseOnBattleCheckBox);
            this.usableGroup.Controls.Add(this.canUseOnFieldCheckBox);
            this.usableGroup.Location = new System.Drawing.Point(337, 16);
            this.usableGroup.Name = "usableGroup";
            this.usableGroup.Size = new System.Drawing.Size(99, 104);
            this.usableGroup.TabIndex = 13;
            this.usableGroup.TabStop = false;
            this.usableGroup.Text = "使用可能箇所";
            // 
            // canUseOnBattleCheckBox
            // 
            this.canUseOnBattleCheckBox.Checked = true;
            this.canUseOnBattleCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.canUseOnBattleCheckBox.Location = new System.Drawing.Point(8, 40);
            this.canUseOnBattleCheckBox.Name = "canUseOnBattleCheckBox";
            this.canUseOnBattleCheckBox.Size = new System.Drawing.Size(85, 24);
            this.canUseOnBattleCheckBox.TabIndex = 1;
            this.canUseOnBattleCheckBox.Text = "戦闘中";
            // 
            // canUseOnFieldCheckBox
            // 
            this.canUseOnFieldCheckBox.Checked = true;
            this.canUseOnFieldCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.canUseOnFieldCheckBox.Location = new System.Drawing.Point(8, 16);
            this.canUseOnFieldCheckBox.Name = "canUseOnFieldCheckBox";
            this.canUseOnFieldCheckBox.Size = new System.Drawing.Size(85, 24);
            this.canUseOnFieldCheckBox.TabIndex = 0;
            this.canUseOnFieldCheckBox.Text = "フィールド上";
            // 
            // disposableCheckBox
            // 
            this.disposableCheckBox.Checked = true;
            this.disposableCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.disposableCheckBox.Location = new System.Drawing.Point(104, 90);
            this.disposableCheckBox.Name = "disposableCheckBox";
            this.disposableCheckBox.Size = new System.Drawing.Size(80, 24);
            this.disposableCheckBox.TabIndex = 12;
            this.disposableCheckBox.Text = "廃棄可能";
            // 
            // salableCheckBox
            // 
            this.salableCheckBox.Checked = true;
            this.salableCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.salableCheckBox.Location = new System.Drawing.Point(10, 90);
            this.salableCheckBox.Name = "salableCheckBox";
            this.salableCheckBox.Size = new System.Drawing.Size(80, 24);
            this.salableCheckBox.TabIndex = 11;
            this.salableCheckBox.Text = "売却可能";
            // 
            // useEquipGroup
            // 
            this.useEquipGroup.Controls.Add(this.equipableCheckBox);
            this.useEquipGroup.Controls.Add(this.usableCheckBox);
            this.useEquipGroup.Location = new System.Drawing.Point(230, 18);
            this.useEquipGroup.Name = "useEquipGroup";
            this.useEquipGroup.Size = new System.Drawing.Size(101, 104);
            this.useEquipGroup.TabIndex = 9;
            this.useEquipGroup.TabStop = false;
            this.useEquipGroup.Text = "使用・装備設定";
            // 
            // equipableCheckBox
            // 
            this.equipableCheckBox.Location = new System.Drawing.Point(8, 40);
            this.equipableCheckBox.Name = "equipableCheckBox";
            this.equipableCheckBox.Size = new System.Drawing.Size(77, 24);
            this.equipableCheckBox.TabIndex = 1;
            this.equipableCheckBox.Text = "装備可能";
            this.equipableCheckBox.CheckedChanged += new System.EventHandler(this.equipableCheckBox_CheckedChanged);
            // 
            // usableCheckBox
            // 
            this.usableCheckBox.Checked = true;
            this.usableCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.usableCheckBox.Location = new System.Drawing.Point(8, 16);
            this.usableCheckBox.Name = "usableCheckBox";
            this.usableCheckBox.Size = new System.Drawing.Size(77, 24);
            this.usableCheckBox.TabIndex = 0;
            this.usableCheckBox.Text = "使用可能";
            // 
            // salePriceTextBox
            // 
            this.salePriceTextBox.Location = new System.Drawing.Point(176, 40);
            this.salePriceTextBox.Name = "salePriceTextBox";
            this.salePriceTextBox.Size = new System.Drawing.Size(48, 19);
            this.salePriceTextBox.TabIndex = 6;
            this.salePriceTextBox.Text = "50";
            // 
            // salePriceLabel
            // 
            this.salePriceLabel.Location = new System.Drawing.Point(120, 40);
            this.salePriceLabel.Name = "salePriceLabel";
            this.salePriceLabel.Size = new System.Drawing.Size(56, 23);
            this.salePriceLabel.TabIndex = 5;
            this.salePriceLabel.Text = "売却価格";
            // 
            // priceTextBox
            // 
            this.priceTextBox.Location = new System.Drawing.Point(64, 40);
            this.priceTextBox.Name = "priceTextBox";
            this.priceTextBox.Size = new System.Drawing.Size(48, 19);
            this.priceTextBox.TabIndex = 3;
            this.priceTextBox.Text = "100";
            // 
            // priceLabel
            // 
            this.priceLabel.Location = new System.Drawing.Point(8, 40);
            this.priceLabel.Name = "priceLabel";
            this.priceLabel.Size = new System.Drawing.Size(56, 23);
            this.priceLabel.TabIndex = 2;
            this.priceLabel.Text = "購入価格";
            // 
            // nameTextBox
            // 
            this.nameTextBox.Location = new System.Drawing.Point(64, 16);
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Size = new System.Drawing.Size(160, 19);
            this.nameTextBox.TabIndex = 1;
            this.nameTextBox.Text = "アイテム1";
            // 
            // nameLabel
            // 
            this.nameLabel.Location = new System.Drawing.Point(8, 16);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(48, 23);
            this.nameLabel.TabIndex = 0;
            this.nameLabel.Text = "名前";
            // 
            // configureEquipGroup
            // 
            this.configureEquipGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.configureEquipGroup.Controls.Add(this.equipMagicGroup);
            this.configureEquipGroup.Controls.Add(this.removeAtBattleCheckBox);
            this.configureEquipGroup.Controls.Add(this.equipTargetComboBox);
            this.configureEquipGroup.Controls.Add(this.equipTargetLabel);
            this.configureEquipGroup.Controls.Add(this.attackNumberText);
            this.configureEquipGroup.Controls.Add(this.attackNumberLabel);
            this.configureEquipGroup.Controls.Add(this.equippedStatusDataGrid);
            this.configureEquipGroup.Controls.Add(this.equipmentKindLabel);
            this.configureEquipGroup.Controls.Add(this.equipmentKindComboBox);
            this.configureEquipGroup.Location = new System.Drawing.Point(253, 142);
            this.configureEquipGroup.Name = "configureEquipGroup";
            this.configureEquipGroup.Size = new System.Drawing.Size(218, 392);
            this.configureEquipGroup.TabIndex = 12;
            this.configureEquipGroup.TabStop = false;
            this.configureEquipGroup.Text = "装備の設定";
            // 
            // equipMagicGroup
            // 
            this.equipMagicGroup.Controls.Add(this.equipMagicComboBox);
            this.equipMagicGroup.Enabled = false;
            this.equipMagicGroup.Location = new System.Drawing.Point(8, 336);
            this.equipMagicGroup.Name = "equipMagicGroup";
            this.equipMagicGroup.Size = new System.Drawing.Size(199, 48);
            this.equipMagicGroup.TabIndex = 15;
            this.equipMagicGroup.TabStop = false;
            this.equipMagicGroup.Text = "装備時効果魔法";
            // 
            // equipMagicComboBox
            // 
            this.equipMagicComboBox.Enabled = false;
            this.equipMagicComboBox.Location = new System.Drawing.Point(8, 16);
            this.equipMagicComboBox.Name = "equipMagicComboBox";
            this.equipMagicComboBox.Size = new System.Drawing.Size(185, 20);
            this.equipMagicComboBox.TabIndex = 0;
            this.equipMagicComboBox.Text = "ディフェンド";
            // 
            // removeAtBattleCheckBox
            // 
            this.removeAtBattleCheckBox.Location = new System.Drawing.Point(120, 64);
            this.removeAtBattleCheckBox.Name = "removeAtBattleCheckBox";
            this.removeAtBattleCheckBox.Size = new System.Drawing.Size(87, 24);
            this.removeAtBattleCheckBox.TabIndex = 14;
            this.removeAtBattleCheckBox.Text = "攻撃後消滅";
            // 
            // equipTargetComboBox
            // 
            this.equipTargetComboBox.Location = new System.Drawing.Point(80, 40);
            this.equipTargetComboBox.Name = "equipTargetComboBox";
            this.equipTargetComboBox.Size = new System.Drawing.Size(104, 20);
            this.equipTargetComboBox.TabIndex = 13;
            this.equipTargetComboBox.Text = "味方単体";
            // 
            // equipTargetLabel
            // 
            this.equipTargetLabel.Location = new System.Drawing.Point(8, 40);
            this.equipTargetLabel.Name = "equipTargetLabel";
            this.equipTargetLabel.Size = new System.Drawing.Size(56, 23);
            this.equipTargetLabel.TabIndex = 12;
            this.equipTargetLabel.Text = "攻撃対象";
            // 
            // attackNumberText
            // 
            this.attackNumberText.Location = new System.Drawing.Point(88, 64);
            this.attackNumberText.Name = "attackNumberText";
            this.attackNumberText.Size = new System.Drawing.Size(24, 19);
            this.attackNumberText.TabIndex = 9;
            this.attackNumberText.Text = "1";
            // 
            // attackNumberLabel
            // 
            this.attackNumberLabel.Location = new System.Drawing.Point(8, 64);
            this.attackNumberLabel.Name = "attackNumberLabel";
            this.attackNumberLabel.Size = new System.Drawing.Size(80, 23);
            this.attackNumberLabel.TabIndex = 8;
            this.attackNumberLabel.Text = "攻撃可能回数";
            // 
            // equippedStatusDataGrid
            // 
            this.equippedStatusDataGrid.AllowNavigation = false;
            this.equippedStatusDataGrid.AllowSorting = false;
            this.equippedStatusDataGrid.CaptionText = "装備した場合の能力上昇値";
            this.equippedStatusDataGrid.DataMember = "";
            this.equippedStatusDataGrid.DataSource = this.equipedStatusDataView;
            this.equippedStatusDataGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.equippedStatusDataGrid.Location = new System.Drawing.Point(8, 96);
            this.equippedStatusDataGrid.Name = "equippedStatusDataGrid";
            this.equippedStatusDataGrid.RowHeadersVisible = false;
            this.equippedStatusDataGrid.Size = new System.Drawing.Size(199, 232);
            this.equippedStatusDataGrid.TabIndex = 6;
            // 
            // equipedStatusDataView
            // 
            this.equipedStatusDataView.AllowDelete = false;
            this.equipedStatusDataView.AllowNew = false;
            this.equipedStatusDataView.Table = this.equippedStatusTable;
            // 
            // equippedStatusTable
            // 
            this.equippedStatusTable.Columns.AddRange(new System.Data.DataColumn[] {
                                                                                       this.equipedStatusItem,
                                                                                       this.equipedUpStatusValue});
            this.equippedStatusTable.TableName = "EquippedStatusTable";
            // 
            // equipedStatusItem
            // 
            this.equipedStatusItem.Caption = "項目名";
            this.equipedStatusItem.ColumnName = "項目名";
            // 
            // equipedUpStatusValue
            // 
            this.equipedUpStatusValue.Caption = "上昇能力値";
            this.equipedUpStatusValue.ColumnName = "上昇能力値";
            // 
            // equipmentKindLabel
            // 
            this.equipmentKindLabel.Location = new System.Drawing.Point(8, 16);
            this.equipmentKindLabel.Name = "equipmentKindLabel";
            this.equipmentKindLabel.Size = new System.Drawing.Size(72, 23);
            this.equipmentKindLabel.TabIndex = 1;
            this.equipmentKindLabel.Text = "装備の種類";
            // 
            // equipmentKindComboBox
            // 
            // Only the listed points can be chosen, since OK reads the point at the selected index.
            this.equipmentKindComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.equipmentKindComboBox.Location = new System.Drawing.Point(80, 16);
            this.equipmentKindComboBox.Name = "equipmentKindComboBox";
            this.equipmentKindComboBox.Size = new System.Drawing.Size(72, 20);
            this.equipmentKindComboBox.TabIndex = 0;
            this.equipmentKindComboBox.Text = "両手武器";
            // 
            // configureUseGroup
            // 
            this.configureUseGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.configureUseGroup.Controls.Add(this.useEffectGroup);
            this.configureUseGroup.Controls.Add(this.successRateText);
            this.configureUseGroup.Controls.Add(this.successRateLabel);
            this.configureUseGroup.Controls.Add(this.useTargetComboBox);
            this.configureUseGroup.Controls.Add(this.useTargetLabel);
            this.configureUseGroup.Controls.Add(this.removeAtUsingCheckBox);
            this.configureUseGroup.Controls.Add(this.usableNumberText);
            this.configureUseGroup.Controls.Add(this.usableNumberLabel);
            this.configureUseGroup.Location = new System.Drawing.Point(8, 142);
            this.configureUseGroup.Name = "configureUseGroup";
            this.configureUseGroup.Size = new System.Drawing.Size(239, 424);
            this.configureUseGroup.TabIndex = 13;
            this.configureUseGroup.TabStop = false;
            this.configureUseGroup.Text = "アイテム使用時の設定";
            // 
            // useEffectGroup
            // 
            this.useEffectGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.useEffectGroup.Controls.Add(this.useEffectList);
            this.useEffectGroup.Controls.Add(this.removeEffectButton);
            this.useEffectGroup.Controls.Add(this.addEffectButton);
            this.useEffectGroup.Location = new System.Drawing.Point(6, 97);
            this.useEffectGroup.Name = "useEffectGroup";
            this.useEffectGroup.Size = new System.Drawing.Size(224, 320);
            this.useEffectGroup.TabIndex = 28;
            this.useEffectGroup.TabStop = false;
            this.useEffectGroup.Text = "使用効果";
            // 
            // useEffectList
            // 
            this.useEffectList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left));
            this.useEffectList.Location = new System.Drawing.Point(8, 18);
            this.useEffectList.MultiSelect = false;
            this.useEffectList.Name = "useEffectList";
            this.useEffectList.Size = new System.Drawing.Size(210, 265);
            this.useEffectList.TabIndex = 3;
            this.useEffectList.UseCompatibleStateImageBehavior = false;
            this.useEffectList.View = System.Windows.Forms.View.List;
            this.useEffectList.DoubleClick += new System.EventHandler(this.useEffectList_DoubleClick);
            // 
            // removeEffectButton
            // 
            this.removeEffectButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.removeEffectButton.Location = new System.Drawing.Point(154, 289);
            this.removeEffectButton.Name = "removeEffectButton";
            this.removeEffectButton.Size = new System.Drawing.Size(64, 23);
            this.removeEffectButton.TabIndex = 2;
            this.removeEffectButton.Text = "削除";
            this.removeEffectButton.Click += new System.EventHandler(this.removeEffectButton_Click);
            // 
            // addEffectButton
            // 
            this.addEffectButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
            this.addEffectButton.Location = new System.Drawing.Point(8, 289);
            this.addEffectButton.Name = "addEffectButton";
            this.addEffectButton.Size = new System.Drawing.Size(64, 23);
            this.addEffectButton.TabIndex = 1;
            this.addEffectButton.Text = "追加";
            this.addEffectButton.Click += new System.EventHandler(this.addEffectButton_Click);
            // 
            // successRateText
            // 
            this.successRateText.Location = new System.Drawing.Point(88, 72);
            this.successRateText.Name = "successRateText";
            this.successRateText.Size = new System.Drawing.Size(48, 19);
            this.successRateText.TabIndex = 23;
            this.successRateText.Text = "100";
            // 
            // successRateLabel
            // 
            this.successRateLabel.Location = new System.Drawing.Point(10, 75);
            this.successRateLabel.Name = "successRateLabel";
            this.successRateLabel.Size = new System.Drawing.Size(48, 23);
            this.successRateLabel.TabIndex = 22;
            this.successRateLabel.Text = "成功率";
            // 
            // useTargetComboBox
            // 
            this.useTargetComboBox.Location = new System.Drawing.Point(88, 46);
            this.useTargetComboBox.Name = "useTargetComboBox";
            this.useTargetComboBox.Size = new System.Drawing.Size(104, 20);
            this.useTargetComboBox.TabIndex = 20;
            this.useTargetComboBox.Text = "味方単体";
            // 
            // useTargetLabel
            // 
            this.useTargetLabel.Location = new System.Drawing.Point(8, 49);
            this.useTargetLabel.Name = "useTargetLabel";
            this.useTargetLabel.Size = new System.Drawing.Size(72, 23);
            this.useTargetLabel.TabIndex = 21;
            this.useTargetLabel.Text = "使用対象";
            // 
            // removeAtUsingCheckBox
            // 
            this.removeAtUsingCheckBox.Checked = true;
            this.removeAtUsingCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.removeAtUsingCheckBox.Location = new System.Drawing.Point(118, 16);
            this.removeAtUsingCheckBox.Name = "removeAtUsingCheckBox";
            this.removeAtUsingCheckBox.Size = new System.Drawing.Size(87, 24);
            this.removeAtUsingCheckBox.TabIndex = 8;
            this.removeAtUsingCheckBox.Text = "使用後消滅";
            // 
            // usableNumberText
            // 
            this.usableNumberText.Location = new System.Drawing.Point(88, 18);
            this.usableNumberText.Name = "usableNumberText";
            this.usableNumberText.Size = new System.Drawing.Size(24, 19);
            this.usableNumberText.TabIndex = 7;
            this.usableNumberText.Text = "1";
            // 
            // usableNumberLabel
            // 
            this.usableNumberLabel.Location = new System.Drawing.Point(8, 21);
            this.usableNumberLabel.Name = "usableNumberLabel";
            this.usableNumberLabel.Size = new System.Drawing.Size(80, 23);
            this.usableNumberLabel.TabIndex = 6;
            this.usableNumberLabel.Text = "使用可能回数";
            // 
            // configImageGroup
            // 
            this.configImageGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.configImageGroup.Controls.Add(this.configBattleImageGroup);
            this.configImageGroup.Controls.Add(this.configUsingImageGroup);
            this.configImageGroup.Controls.Add(this.configFaceImageGroup);
            this.configImageGroup.Location = new System.Drawing.Point(477, 8);
            this.configImageGroup.Name = "configImageGroup";
            this.configImageGroup.Size = new System.Drawing.Size(112, 526);
            this.configImageGroup.TabIndex = 14;
            this.configImageGroup.TabStop = false;
            this.configImageGroup.Text = "画像の設定";
            // 
            // configBattleImageGroup
            // 
            this.configBattleImageGroup.ConfigMaterial = null;
            this.configBattleImageGroup.Factory = null;
            this.configBattleImageGroup.LabelName = "戦闘時画像";
            this.configBattleImageGroup.Location = new System.Drawing.Point(8, 272);
            this.configBattleImageGroup.Name = "configBattleImageGroup";
            this.configBattleImageGroup.Size = new System.Drawing.Size(96, 120);
            this.configBattleImageGroup.TabIndex = 2;
            // 
            // configUsingImageGroup
            // 
            this.configUsingImageGroup.ConfigMaterial = null;
            this.configUsingImageGroup.Factory = null;
            this.configUsingImageGroup.LabelName = "使用時画像";
            this.configUsingImageGroup.Location = new System.Drawing.Point(8, 144);
            this.configUsingImageGroup.Name = "configUsingImageGroup";
            this.configUsingImageGroup.Size = new System.Drawing.Size(96, 120);
            this.configUsingImageGroup.TabIndex = 1;
            // 
            // configFaceImageGroup
            // 
            this.configFaceImageGroup.ConfigMaterial = null;
            this.configFaceImageGroup.Factory = null;
            this.configFaceImageGroup.LabelName = "表示画像";
            this.configFaceImageGroup.Location = new System.Drawing.Point(8, 16);
            this.configFaceImageGroup.Name = "configFaceImageGroup";
            this.configFaceImageGroup.Size = new System.Drawing.Size(96, 120);
            this.configFaceImageGroup.TabIndex = 0;
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(502, 542);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(88, 23);
            this.cancelButton.TabIndex = 16;
            this.cancelButton.Text = "キャンセル";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // acceptButton
            // 
            this.acceptButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.acceptButton.Location = new System.Drawing.Point(408, 542);
            this.acceptButton.Name = "acceptButton";
            this.acceptButton.Size = new System.Drawing.Size(88, 23);
            this.acceptButton.TabIndex = 15;
            this.acceptButton.Text = "OK";
            this.acceptButton.Click += new System.EventHandler(this.acceptButton_Click);
            // 
            // statusDataSet
            // 
            this.statusDataSet.DataSetName = "StatusDataSet";
            this.statusDataSet.Locale = new System.Globalization.CultureInfo("ja-JP");
            this.statusDataSet.Tables.AddRange(new System.Data.DataTable[] {
                                                                               this.equippedStatusTable});
            // 
            // ItemEditor
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.ClientSize = new System.Drawing.Size(602, 573);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.acceptButton);
            this.Controls.Add(this.configImageGroup);
            this.Controls.Add(this.configureUseGroup);
            this.Controls.Add(this.configureEquipGroup);
            this.Controls.Add(this.basicSettingGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(608, 605);
            this.Name = "ItemEditor";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.TabText = "アイテムの編集";
            this.Text = "アイテムの編集";
            this.basicSettingGroupBox.ResumeLayout(false);
            this.basicSettingGroupBox.PerformLayout();
            this.usableGroup.ResumeLayout(false);
            this.useEquipGroup.ResumeLayout(false);
            this.configureEquipGroup.ResumeLayout(false);
            this.configureEquipGroup.PerformLayout();
            this.equipMagicGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.equippedStatusDataGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.equipedStatusDataView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.equippedStatusTable)).EndInit();
            this.configureUseGroup.ResumeLayout(false);
            this.configureUseGroup.PerformLayout();
            this.useEffectGroup.ResumeLayout(false);
            this.configImageGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.statusDataSet)).EndInit();
            this.ResumeLayout(false);

        }		

        /// <summary>
        /// Copies every control back into the item in order, then closes. If int.Parse fails on
        /// non-numeric or out-of-range text, the catch logs it and the form stays open. Anything
        /// assigned before that line has already been written: with price text "abc", the images
        /// and name are updated and the rest is not.
        /// </summary>
        void acceptButton_Click(object sender, EventArgs e)
        {
            try
            {
                Logger.Info("編集内容を反映してエディタを閉じる");

                item.Image = configFaceImageGroup.ConfigMaterial;
                item.EffectImage = configUsingImageGroup.ConfigMaterial;
                item.BattleImage = configBattleImageGroup.ConfigMaterial;
                item.Name = this.nameTextBox.Text;
                item.Price = int.Parse(this.priceTextBox.Text);
                item.SalePrice = int.Parse(this.salePriceTextBox.Text);
                item.CanHaveNumber = int.Parse(this.canHaveNumberTextBox.Text);
                item.IsSalable = salableCheckBox.Checked;
                item.IsDisposable = disposableCheckBox.Checked;
                item.CanUse = usableCheckBox.Checked;
                item.CanEquip = equipableCheckBox.Checked;
                item.CanUseOnField = canUseOnFieldCheckBox.Checked;
                item.CanUseOnBattle = canUseOnBattleCheckBox.Checked;
                item.UsableNumber = int.Parse(this.usableNumberText.Text);
                item.IsRemoveAtUsing = removeAtUsingCheckBox.Checked;
                item.UseTarget = useTargetComboBox.SelectedIndex;
                item.SuccessRate = int.Parse(this.successRateText.Text);
                // The reverse of the constructor's search: combo index 1 with point IDs 3, 5, 7
                // stores EquipmentKind 5.
                EquipmentPoint point = 
                    (EquipmentPoint)this.equipmentPoints[equipmentKindComboBox.SelectedIndex];
                item.EquipmentKind = (int)point.ID;
                item.EquipTarget = equipTargetComboBox.SelectedIndex;
                item.AttackNumber = int.Parse(attackNumberText.Text);
                item.IsRemoveAtBattle = removeAtBattleCheckBox.Checked;

                // Writes any grid edits back into the item's equipped status from the same named
                // table the constructor filled.
                CommonEditHelper.SetStatusFromDataTable(item.EquippedStatus,
                    this.statusDataSet.Tables["EquippedStatusTable"]);

                // Reached only when every assignment above succeeded, so a parse failure keeps the
                // editor open.
                Close();
            }
            catch (Exception ex)
            {
                Logger.Fatal(ex.ToString());
            }
        }

        /// <summary>
        /// Closes without copying control values, though effects already added or removed in the
        /// list stay in item.UseEffects.
        /// </summary>
        void cancelButton_Click(object sender, EventArgs e)
        {
            try
            {
                Logger.Info("編集内容を反映しないでエディタを閉じる");
                Close();
            }
            catch(Exception ex)
            {
                Logger.Fatal(ex.ToString());
            }
        }

        /// <summary>
        /// Keeps the equip group's enabled state in step with the checkbox each time it is toggled.
        /// </summary>
        void equipableCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                ChangeUIByConfiguredValue();
            }
            catch(Exception ex)
            {
                Logger.Fatal(ex.ToString());
            }
        }

        /// <summary>
        /// Disabling the group also disables the controls inside it; their values are still written
        /// back on OK.
        /// </summary>
        void ChangeUIByConfiguredValue()
        {
            if(this.equipableCheckBox.Checked)
            {
                configureEquipGroup.Enabled = true;
            }
            else
            {
                configureEquipGroup.Enabled = false;
            }
        }

        /// <summary>
        /// Offers orders filtered by ItemEffectAttribute and appends the chosen one to both
        /// item.UseEffects and the list, so the two keep the same order. A null Result, when
        /// nothing was chosen, adds nothing.
        /// </summary>
        private void addEffectButton_Click(object sender, System.EventArgs e)
        {
            try
            {
                OrderSelectDialog dialog = new OrderSelectDialog(this.editingModelFactory,
                    typeof(ItemEffectAttribute));

                dialog.ShowDialog();

                Order newOrder = dialog.Result;

                if(newOrder != null)
                {
                    this.item.UseEffects.Add(newOrder);
                    CommonListViewDesigner.AddItem(
                        this.useEffectList,
                        newOrder.GetDescription(),
                        newOrder,
                        14);
                }

                // The dialog is disposed only after its Result has been read.
                dialog.Dispose();
            }
            catch(Exception ex)
            {
                Logger.Fatal(ex.ToString());
            }
        }

        /// <summary>
        /// Opens a modal editor picked by the selected order's runtime type. It then rebuilds the
        /// whole list from item.UseEffects so any changed description is shown. MultiSelect is off,
        /// so at most one entry is selected.
        /// </summary>
        private void useEffectList_DoubleClick(object sender, System.EventArgs e)
        {
            try
            {
                if(this.useEffectList.SelectedItems.Count > 0)
                {
                    Order order = (Order)this.useEffectList.SelectedItems[0].Tag;

					Form editor = OrderEditorLoader.GetOrderEditor(order.GetType(), order, this.editingModelFactory);

					editor.ShowDialog();

					editor.Dispose();

					CommonListViewDesigner.AddAllItems(this.useEffectList, item.UseEffects,
						14);
                }
            }
            catch(Exception ex)
            {
                Logger.Fatal(ex.ToString());
            }
        }

        /// <summary>
        /// Removes the Order tagged on the selected entry from item.UseEffects, then deletes that
        /// entry from the list; does nothing with no selection, and has no try/catch, unlike the
        /// other handlers.
        /// </summary>
        private void removeEffectButton_Click(object sender, System.EventArgs e)
        {
            if(this.useEffectList.SelectedItems.Count > 0)
            {
                Order order = (Order)this.useEffectList.SelectedItems[0].Tag;
                item.UseEffects.Remove(order);
                CommonListViewDesigner.RemoveItem(this.useEffectList.SelectedItems[0]);
            }
        }
    }
}
