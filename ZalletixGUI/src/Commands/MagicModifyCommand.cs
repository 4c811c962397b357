/*
 * Declares a class whose only member is an empty parameterless constructor.
 */
namespace Zalletix.GUI.Commands
{
    public class MagicModifyCommand
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MagicModifyCommand()
        {

        }
    }
}
