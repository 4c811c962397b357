/*
 * Describes a processor that is entered, fed input messages through Do, then exited.
 */
using Zalletix.API.Interfaces.Enums;

namespace Zalletix.API.Interfaces.Extensions
{
    public interface IProcessor
    {
        void Enter();
        bool Do(MessageTypes message);
        void Exit();
    }
}
