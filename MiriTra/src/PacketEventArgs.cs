using System;

namespace MiriTra
{
    public class PacketEventArgs : EventArgs
    {
        public byte[]       data;
        public CommResult   result;
        public CommState    state;

        public PacketEventArgs(ref byte[] _buf, CommResult _result, CommState _state)
        {
            // The packet is copied into a fixed 128 bytes; a longer one is cut off.
            data = new byte[128];
            Array.Copy(_buf, data, Math.Min(128, _buf.Length));
            result = _result;
            state = _state;
        }
    }
}
