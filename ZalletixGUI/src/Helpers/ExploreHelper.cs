using System;
using Zalletix.Framework.Commands;
using Zalletix.Framework.Logging;
using Zalletix.Model;
using Zalletix.GUI.Model;

namespace Zalletix.GUI.Helpers
{
    /// <summary>
    /// 名前の空間から各エディタを動的に生成するクラス
    /// </summary>
    public class ExploreHelper
    {
        /// <summary>
        /// エディタを返す
        /// </summary>
        /// <param name="editedEntity">編集中エンティティ</param>
        /// <param name="factory">編集中モデルファクトリ</param>
        /// <param name="dispatcher">コマンドディスパッチャー</param>
        /// <returns>作成されたエディタのフォーム</returns>
        public System.Windows.Forms.Form LoadEditor(EditedEntity editedEntity, EditingModelFactory factory, Dispatcher dispatcher)
        {
            // エディットしているオブジェクトのタイプを取得する
            Type editedType = editedEntity.Editable.GetType();

            // エディタの名前
            string editorName = "Zalletix.GUI.Editor.Dialogs." + editedType.Name + "Editor";

            // エディタの型
            Type editorType = Type.GetType(editorName);

            // The editor type is resolved by convention: the edited object's simple type name plus
            // "Editor" in the Dialogs namespace, searched in this assembly. For Character this
            // gives Zalletix.GUI.Editor.Dialogs.CharacterEditor.
            Logger.Info("ExploreHelper::LoadEditor: " + editedType.FullName);

            // エディタのコンストラクタ
            System.Reflection.ConstructorInfo[] ci = editorType.GetConstructors();

            // コンストラクタのパラメータ
            object[] parameters = {
                                      editedEntity,
                                      factory,
                                      dispatcher
                                  };

            // エディタでフォームを作成する
            return ci[0].Invoke(parameters) as System.Windows.Forms.Form;
        }
    }
}
