/*
 * The base of the order interpreters. Enter receives an Order, Do is called with each input
 * message until it returns true, and Exit then gives the next Order.
 */
using Zalletix.API.Interfaces.Enums;
using Zalletix.Model.Processable.Orders;
using Zalletix.API.Interfaces;

namespace Zalletix.API.Realizations.Engines.Processors
{
    /// <summary>
    /// 解釈実行処理を行うProcessorの抽象クラス。
    /// </summary>
    public abstract class Processor
    {
		protected Order order;
		private IEngineAPI engineAPI;
		public IEngineAPI EngineAPI
		{
			get { return engineAPI; }
		}

		public Processor(IEngineAPI engineAPI)
		{
			this.engineAPI = engineAPI;
		}

		public virtual void Enter(Order order)
		{
			this.order = order;
		}

		/// <summary>
		/// 解釈実行処理をメインループで行う。
		/// </summary>
		/// <param name="message">プレイヤーが入力したメッセージ</param>
		/// <returns>処理が完了した場合にはtrue。</returns>
		public abstract bool Do(MessageTypes message);

		/// <summary>
		/// 終了処理。
		/// ここで次のOrderへ移動する。
		/// </summary>
		/// <returns>次のOrderオブジェクト</returns>
		public virtual Order Exit()
		{
			// This uses the protected order set by Enter; each subclass shown here keeps its own
			// order field and overrides Exit instead.
			return order.GetNext();
		}
    }
}
