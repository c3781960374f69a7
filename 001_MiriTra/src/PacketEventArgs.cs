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
            // The packet is always copied at a fixed 128 bytes, so a shorter buffer throws and a
            // longer one is cut off.
            data = new byte[128];
            Array.Copy(_buf, data, 128);
            result = _result;
            state = _state;
        }
    }
}
