using System;
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using Zalletix.Framework.Logging;
using Zalletix.GUI.Editor.Dialogs.Events;
using Zalletix.GUI.Helpers;
using Zalletix.Model;
using Zalletix.Model.Events;
using Zalletix.Model.Processable.Attributes;
using Action = Zalletix.Model.Events.Action;

namespace Zalletix.GUI.Editor.Dialogs
{
	/// <summary>
	/// イベントの編集画面です。イベントのアクション(ページ)毎に EventActionWindow を開き、
	/// 同じ DockPanel にある命令一覧から、アクティブなページに命令を加えます。
	/// ページは上の一覧で選び、選んだページだけを表示します。メニューでページを加えます。
	/// </summary>
	public class EventEditor : Form
	{
		private DockPanel dockPanel;
		private ComboBox pageCombo;
		private System.Collections.Generic.List<EventActionWindow> pages = new System.Collections.Generic.List<EventActionWindow>();
		private Event editingEvent;
		private EditingModelFactory factory;

		public EventEditor(EditingModelFactory factory, Event editingEvent)
		{
			InitializeComponent();
			this.factory = factory;
			this.editingEvent = editingEvent;
			this.Text = editingEvent.Name;
		}

		/// <summary>
		/// The pages and the order list are made once the editor is shown: under Mono a modal
		/// dialog disables every form that is open when it starts, dock contents included.
		/// </summary>
		private void EventEditor_Shown(object sender, EventArgs e)
		{
			try {
				foreach (Action action in editingEvent.Actions)
				{
					this.pages.Add(new EventActionWindow(factory, action));
					this.pageCombo.Items.Add(action.Name);
				}
				this.pageCombo.SelectedIndex = 0;
				// The order list is a document of its own beside the pages: a docked side pane is
				// not drawn here, and a floating one takes no input under a modal dialog.
				new CommandListWindow(factory, typeof(EventOrderAttribute)).Show(this.pages[0].Pane, DockAlignment.Right, 0.3);
			}catch (Exception ex) {Logger.Fatal(ex);}
		}

		/// <summary>
		/// Shows the chosen page alone, so that it is the panel's active document.
		/// </summary>
		private void pageCombo_SelectedIndexChanged(object sender, EventArgs e)
		{
			foreach (EventActionWindow page in this.pages)
				page.Hide();
			DockTheme.ShowDocument(this.pages[this.pageCombo.SelectedIndex], this.dockPanel);
		}

		/// <summary>
		/// Adds a page made as the event's first page was. The first page whose conditions hold
		/// is the one that runs, so the new page goes in front of the others.
		/// </summary>
		private void addPageMenu_Click(object sender, EventArgs e)
		{
			Action action = this.factory.CreateAction();
			this.editingEvent.Actions.Insert(0, action);
			this.pages.Insert(0, new EventActionWindow(this.factory, action));
			this.pageCombo.Items.Insert(0, action.Name);
			this.pageCombo.SelectedIndex = 0;
			pageCombo_SelectedIndexChanged(sender, e);
		}

		/// <summary>
		/// The pages write their settings back to their actions before the editor closes.
		/// </summary>
		private void EventEditor_FormClosing(object sender, FormClosingEventArgs e)
		{
			foreach (EventActionWindow page in this.pages)
				page.UpdateObject();
		}

		private void InitializeComponent()
		{
			this.dockPanel = new DockPanel();
			this.SuspendLayout();
			this.dockPanel.Dock = DockStyle.Fill;
			this.dockPanel.DocumentStyle = DocumentStyle.DockingWindow;
			this.dockPanel.Theme = new DockTheme();
			this.pageCombo = new ComboBox();
			this.pageCombo.Dock = DockStyle.Top;
			this.pageCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			this.pageCombo.SelectedIndexChanged += new EventHandler(this.pageCombo_SelectedIndexChanged);
			this.ClientSize = new Size(800, 560);
			MenuStrip menuStrip = new MenuStrip();
			menuStrip.Items.Add("ページの追加(&A)", null, new EventHandler(this.addPageMenu_Click));
			this.Controls.Add(this.dockPanel);
			this.Controls.Add(this.pageCombo);
			this.Controls.Add(menuStrip);
			this.IsMdiContainer = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Shown += new EventHandler(this.EventEditor_Shown);
			this.FormClosing += new FormClosingEventHandler(this.EventEditor_FormClosing);
			this.ResumeLayout(false);
		}
	}
}
