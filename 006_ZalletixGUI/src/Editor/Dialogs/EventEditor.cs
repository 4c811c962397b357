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
	/// </summary>
	public class EventEditor : Form
	{
		private DockPanel dockPanel;
		private Event editingEvent;

		public EventEditor(EditingModelFactory factory, Event editingEvent)
		{
			InitializeComponent();
			try {
				this.editingEvent = editingEvent;
				this.Text = editingEvent.Name;
				new CommandListWindow(factory, typeof(EventOrderAttribute)).Show(this.dockPanel, DockState.DockRight);
				foreach (Action action in editingEvent.Actions)
					new EventActionWindow(factory, action).Show(this.dockPanel, DockState.Document);
			}catch (Exception e) {Logger.Fatal(e);}
		}

		/// <summary>
		/// The pages write their settings back to their actions before the editor closes.
		/// </summary>
		private void EventEditor_FormClosing(object sender, FormClosingEventArgs e)
		{
			foreach (IDockContent content in this.dockPanel.Documents)
			{
				EventActionWindow window = content as EventActionWindow;
				if (window != null)
					window.UpdateObject();
			}
		}

		private void InitializeComponent()
		{
			this.dockPanel = new DockPanel();
			this.SuspendLayout();
			this.dockPanel.Dock = DockStyle.Fill;
			this.dockPanel.DocumentStyle = DocumentStyle.DockingWindow;
			this.dockPanel.Theme = new DockTheme();
			this.ClientSize = new Size(800, 560);
			this.Controls.Add(this.dockPanel);
			this.IsMdiContainer = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.FormClosing += new FormClosingEventHandler(this.EventEditor_FormClosing);
			this.ResumeLayout(false);
		}
	}
}
