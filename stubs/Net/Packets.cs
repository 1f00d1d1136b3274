// Stands in for XNA 4.0's PacketWriter and PacketReader: binary writer/reader over a
// memory buffer, which the in-process session copies and refills.
using System.IO;

namespace Microsoft.Xna.Framework.Net
{
    /// <summary>Builds a packet in memory; LocalNetworkGamer.SendData takes and clears it.</summary>
    public class PacketWriter : BinaryWriter
    {
        public PacketWriter()
            : base(new MemoryStream())
        {
        }

        internal byte[] TakeBytes()
        {
            var stream = (MemoryStream)BaseStream;
            byte[] bytes = stream.ToArray();
            stream.SetLength(0);
            stream.Position = 0;
            return bytes;
        }
    }

    /// <summary>Reads a received packet; LocalNetworkGamer.ReceiveData refills it.</summary>
    public class PacketReader : BinaryReader
    {
        public PacketReader()
            : base(new MemoryStream())
        {
        }

        /// <summary>Length of the current packet.</summary>
        public int Length => (int)BaseStream.Length;

        internal void Load(byte[] bytes)
        {
            var stream = (MemoryStream)BaseStream;
            stream.SetLength(0);
            stream.Write(bytes, 0, bytes.Length);
            stream.Position = 0;
        }
    }
}
