/*
 * Static helpers that add, remove, refill and find ListView rows whose Tag holds the model object
 * they show. Each catches and logs its own exceptions, so callers see null, or nothing, instead of
 * an exception.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Zalletix.Framework.Logging;
using Zalletix.Model;

namespace Zalletix.GUI.Helpers {
	/// <summary>
	/// ListView コントロールの利便を図ります．
	/// ひとまずヘルパクラスですが，本当はもっといい設計方法があると思います．
	/// </summary>
	public class CommonListViewDesigner {
		#region ListView データ操作メソッド
		/// <summary>
		/// 画像付きでリストビューに要素を追加します．
		/// </summary>
		/// <remarks>
		/// 項目名とそのリストビューのインデックス ( <c>ImageListIndex</c> ) を指定します．
		/// </remarks>
		/// <returns>追加されたエレメント</returns>
		public static ListViewItem AddItem(ListView listView, string name, object tag, int imageIndex) {
			try {
				ListViewItem item = listView.Items.Add(name, imageIndex);
				item.Tag = tag;
				// The new row becomes the only selected one and the list takes focus.
				listView.SelectedItems.Clear();
				item.Selected = true;
				listView.Select();

				return item;
			} catch (Exception ex) {
				Logger.Fatal(ex.ToString());
			}
			return null;
		}

		/// <summary>
		/// 指定された要素をリストビューから削除します．
		/// </summary>
		public static void RemoveItem(ListViewItem item) {
			// すべてのアイテムを消すとインデックスエラーを吐くので，それを修正
			try {
				// The index is read before removal, because once removed the item no longer has a
				// position in the list.
				int i = item.Index;
				ListView listView = item.ListView;
				listView.Items.Remove(item);

				// 選択状態を初期化する
				listView.SelectedItems.Clear();

				// 削除した位置より後ろに要素が残っていたら
				int count = listView.Items.Count;
				// Example: removing index 1 of 5 leaves 4 rows, so the row that moved into index 1
				// is selected; removing index 4 of 5 selects the new last row at index 3; removing
				// the only row selects nothing.
				if (count > i) {
					listView.Items[i].Selected = true;
				} else if (0 < count) {
					listView.Items[count - 1].Selected = true;
				}
				listView.Select();
			} catch (Exception ex) {
				Logger.Fatal(ex.ToString());
			}
		}

		/// <summary>
		/// 指定されたリストビューのコレクションの要素をすべて消し，そこに指定された要素を追加します．
		/// </summary>
		public static void AddAllItems(ListView listView, IList list, int imageIndex) {
			try {
				// Clear also removes the columns, not only the rows; entries that are not
				// BaseEntity are skipped.
				listView.Clear();
				foreach (object obj in list) {
					if (obj is BaseEntity) {
						BaseEntity elm = (BaseEntity)obj;
						ListViewItem item = listView.Items.Add(elm.Name, imageIndex);
						item.Tag = elm;
					}
				}
			} catch (Exception ex) {
				Logger.Fatal(ex.ToString());
			}
		}

		/// <summary>
		/// 指定されたリストビューのコレクションの要素をすべて消し，そこに指定された要素を追加します．
		/// </summary>
		public static void AddAllItems(ListView listView, Hashtable hashtable, int imageIndex) {
			try {
				listView.Clear();

				// Sorted by ID so rows appear in ascending ID order rather than hash order; two
				// entities with the same ID make Add throw, which is logged and leaves the view
				// empty.
				SortedList list = new SortedList();
				foreach (DictionaryEntry obj in hashtable) {
					if (obj.Value is BaseEntity) {
						BaseEntity elm = (BaseEntity)obj.Value;
						list.Add(elm.ID, elm);
					}
				}
				foreach (DictionaryEntry obj in list) {
					if (obj.Value is BaseEntity) {
						BaseEntity elm = (BaseEntity)obj.Value;
						ListViewItem item = listView.Items.Add(elm.Name, imageIndex);
						item.Tag = elm;
					}
				}
			} catch (Exception ex) {
				Logger.Fatal(ex.ToString());
			}
		}
		#endregion

		#region ListView 補助メソッド
		/// <summary>
		/// 指定されたオブジェクトを管理する情報を持った要素を返します．
		/// </summary>
		public static ListViewItem GetItem(ListView listView, object obj) {
			try {
				foreach (ListViewItem item in listView.Items) {
					// Two BaseEntity values match by ID even if they are different instances;
					// otherwise Tag.Equals is used, and a row with a null Tag throws, which ends
					// the search with null.
					if (obj is BaseEntity && item.Tag is BaseEntity) {
						if (((BaseEntity)obj).ID != ((BaseEntity)item.Tag).ID) {
							continue;
						}
					} else if (!item.Tag.Equals(obj)) {
						continue;
					}
					return item;
				}
			} catch (Exception ex) {
				Logger.Log(LogLevels.Debug, ex.ToString());
			}
			return null;
		}
		#endregion
	}
}
