// Stand-in for DirectShow's QuartzTypeLib (the COM interop of quartz.dll), which can't be had here.
// It is a sound device, so it plays nothing: it opens the file it is given, keeps the position, rate
// and volume that are set, and since nothing plays, no event ever waits: GetEvent throws, as
// DirectShow does when its queue is empty.
using System.IO;

namespace QuartzTypeLib
{
    public interface IMediaControl
    {
        void Run();
        void Stop();
        void RenderFile(string strFilename);
    }

    public interface IMediaPosition
    {
        double CurrentPosition { get; set; }
        double Rate { get; set; }
    }

    public interface IBasicAudio
    {
        int Volume { get; set; }
    }

    public interface IMediaEvent
    {
        void GetEvent(out int lEventCode, out int lParam1, out int lParam2, int msTimeout);
        void FreeEventParams(int lEvCode, int lParam1, int lParam2);
    }

    public interface FilgraphManager : IMediaControl
    {
    }

    public class FilgraphManagerClass : FilgraphManager, IMediaPosition, IBasicAudio, IMediaEvent
    {
        private double currentPosition;
        private double rate = 1.0;
        private int volume;

        public void RenderFile(string strFilename)
        {
            if (!File.Exists(strFilename))
                throw new FileNotFoundException("The file can't be rendered.", strFilename);
        }

        public void Run() { }
        public void Stop() { }

        public double CurrentPosition { get { return currentPosition; } set { currentPosition = value; } }
        public double Rate { get { return rate; } set { rate = value; } }
        public int Volume { get { return volume; } set { volume = value; } }

        public void GetEvent(out int lEventCode, out int lParam1, out int lParam2, int msTimeout)
        {
            throw new System.Runtime.InteropServices.COMException("No event waits.", unchecked((int)0x80004004));
        }

        public void FreeEventParams(int lEvCode, int lParam1, int lParam2) { }
    }
}
