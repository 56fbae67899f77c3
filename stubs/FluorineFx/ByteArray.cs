// Stand-in for FluorineFx.AMF3.ByteArray (FluorineFx, the Flash/Flex remoting gateway, is not
// served by any package registry here): the AMF3 byte array a Flex client sends, held in memory.
using System.IO;

namespace FluorineFx.AMF3
{
    public class ByteArray
    {
        private readonly MemoryStream objStream;

        public ByteArray()
        {
            objStream = new MemoryStream();
        }

        public ByteArray(byte[] Bytes)
        {
            objStream = new MemoryStream();
            objStream.Write(Bytes, 0, Bytes.Length);
            objStream.Position = 0;
        }

        public uint Length
        {
            get { return (uint)objStream.Length; }
        }

        public byte[] GetBuffer()
        {
            return objStream.ToArray();
        }

        public MemoryStream MemoryStream
        {
            get { return objStream; }
        }
    }
}
