/*
 * Describes one game part that is initialized, run, sent events with a parameter, and finalized.
 */
using Zalletix.API.Interfaces.Enums;

namespace Zalletix.API.Interfaces
{
    public interface IGamePart
    {
        bool Initialize();
        bool Run();
        void FinalizeGamePart();
        void ReceiveEvent(MessageTypes eventType, object parameter);
    }
}
