using System;
using System.IO;
using SharpCompress.Compressors.LZMA;

namespace PG
{
    public class CompressioManager : Singleton<CompressioManager>
    {
        /// <summary>
        /// LZMA in the LZMA-alone layout: the 5 property bytes, the 8-byte unpacked length, then the data.
        /// </summary>
        public byte[] CompressionMemoryData(byte[] data)
        {
            MemoryStream output = new MemoryStream();
            using (LzmaStream lzma = LzmaStream.Create(new LzmaEncoderProperties(), false, output))
            {
                output.Write(lzma.Properties, 0, 5);
                output.Write(BitConverter.GetBytes((long)data.Length), 0, 8);
                lzma.Write(data, 0, data.Length);
            }
            return output.ToArray();
        }
    }
}
